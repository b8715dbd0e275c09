namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    partial class DateControl_PayEndDate
    {
        private Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker m_fromDate;
        private System.Windows.Forms.Label m_fromDateLbl;

        private void InitializeComponent()
        {
            this.m_fromDate = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_fromDateLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_fromDate
            // 
            this.m_fromDate.BoldedDates = new System.DateTime[0];
            this.m_fromDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F);
            this.m_fromDate.DisplayDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_fromDate.Location = new System.Drawing.Point(88, 24);
            this.m_fromDate.MonthlyBoldedDates = new System.DateTime[0];
            this.m_fromDate.Name = "m_fromDate";
            this.m_fromDate.Size = new System.Drawing.Size(227, 22);
            this.m_fromDate.TabIndex = 3;
            // 
            // m_fromDateLbl
            // 
            this.m_fromDateLbl.AutoSize = true;
            this.m_fromDateLbl.Location = new System.Drawing.Point(7, 28);
            this.m_fromDateLbl.Name = "m_fromDateLbl";
            this.m_fromDateLbl.Size = new System.Drawing.Size(76, 13);
            this.m_fromDateLbl.TabIndex = 2;
            this.m_fromDateLbl.Text = "Pay End D&ate:";
            // 
            // DateControl_PayEndDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_fromDate);
            this.Controls.Add(this.m_fromDateLbl);
            this.Name = "DateControl_PayEndDate";
            this.Size = new System.Drawing.Size(329, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
