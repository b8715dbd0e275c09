/*
 * A report-options panel with one "As of:" combo box for choosing a period, served through
 * IDateControl_PeriodView, where FromDate is a ComboBox rather than a date picker. DateSelector
 * and ToDate return null. The combo box is created only when the base Initialize calls
 * InitializeThisControl, and nothing here fills its items.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    [DesignTimeVisible(true)]
    public class DateControl_AsOfPeriod : ReportUserControlBase, IDateControl_PeriodView
    {
        private ComboBox m_fromDate;
        private Label m_fromDateLbl;

        public DateControl_AsOfPeriod()
        {
        }

        public override void InitializeThisControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public ComboBox DateSelector
        {
            get
            {
                return null;
            }
        }
        public ComboBox FromDate
        {
            get
            {
                return m_fromDate;
            }
        }
        public ComboBox ToDate
        {
            get
            {
                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.m_fromDate = new System.Windows.Forms.ComboBox();
            this.m_fromDateLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_fromDate
            // 
            this.m_fromDate.FormattingEnabled = true;
            this.m_fromDate.Location = new System.Drawing.Point(50, 25);
            this.m_fromDate.Name = "m_fromDate";
            this.m_fromDate.Size = new System.Drawing.Size(257, 21);
            this.m_fromDate.TabIndex = 3;
            // 
            // m_fromDateLbl
            // 
            this.m_fromDateLbl.AutoSize = true;
            this.m_fromDateLbl.Location = new System.Drawing.Point(10, 28);
            this.m_fromDateLbl.Name = "m_fromDateLbl";
            this.m_fromDateLbl.Size = new System.Drawing.Size(34, 13);
            this.m_fromDateLbl.TabIndex = 2;
            this.m_fromDateLbl.Text = "&As of:";
            // 
            // DateControl_AsOfPeriod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_fromDateLbl);
            this.Controls.Add(this.m_fromDate);
            this.Name = "DateControl_AsOfPeriod";
            this.Size = new System.Drawing.Size(329, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
