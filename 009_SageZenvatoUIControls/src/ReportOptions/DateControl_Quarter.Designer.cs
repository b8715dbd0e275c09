namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    partial class DateControl_Quarter
    {
        private System.Windows.Forms.ComboBox m_quarterSelector;
        private System.Windows.Forms.Label m_yearSelectorLbl;

        private void InitializeComponent()
        {
            this.m_quarterSelector = new System.Windows.Forms.ComboBox();
            this.m_yearSelectorLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_quarterSelector
            // 
            this.m_quarterSelector.FormattingEnabled = true;
            this.m_quarterSelector.Location = new System.Drawing.Point(61, 25);
            this.m_quarterSelector.Name = "m_quarterSelector";
            this.m_quarterSelector.Size = new System.Drawing.Size(253, 21);
            this.m_quarterSelector.TabIndex = 3;
            // 
            // m_yearSelectorLbl
            // 
            this.m_yearSelectorLbl.AutoSize = true;
            this.m_yearSelectorLbl.Location = new System.Drawing.Point(9, 28);
            this.m_yearSelectorLbl.Name = "m_yearSelectorLbl";
            this.m_yearSelectorLbl.Size = new System.Drawing.Size(45, 13);
            this.m_yearSelectorLbl.TabIndex = 2;
            this.m_yearSelectorLbl.Text = "&Quarter:";
            // 
            // DateControl_Quarter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_quarterSelector);
            this.Controls.Add(this.m_yearSelectorLbl);
            this.Name = "DateControl_Quarter";
            this.Size = new System.Drawing.Size(329, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
