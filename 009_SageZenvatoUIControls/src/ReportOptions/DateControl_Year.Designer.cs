namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    partial class DateControl_Year
    {
        private System.Windows.Forms.ComboBox m_yearSelector;
        private System.Windows.Forms.Label m_yearSelectorLbl;

        private void InitializeComponent()
        {
            this.m_yearSelector = new System.Windows.Forms.ComboBox();
            this.m_yearSelectorLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_yearSelector
            // 
            this.m_yearSelector.FormattingEnabled = true;
            this.m_yearSelector.Location = new System.Drawing.Point(101, 21);
            this.m_yearSelector.Name = "m_yearSelector";
            this.m_yearSelector.Size = new System.Drawing.Size(213, 21);
            this.m_yearSelector.TabIndex = 3;
            // 
            // m_yearSelectorLbl
            // 
            this.m_yearSelectorLbl.AutoSize = true;
            this.m_yearSelectorLbl.Location = new System.Drawing.Point(10, 24);
            this.m_yearSelectorLbl.Name = "m_yearSelectorLbl";
            this.m_yearSelectorLbl.Size = new System.Drawing.Size(85, 13);
            this.m_yearSelectorLbl.TabIndex = 2;
            this.m_yearSelectorLbl.Text = "Ye&ar to Preview:";
            // 
            // DateControl_Year
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_yearSelector);
            this.Controls.Add(this.m_yearSelectorLbl);
            this.Name = "DateControl_Year";
            this.Size = new System.Drawing.Size(329, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
