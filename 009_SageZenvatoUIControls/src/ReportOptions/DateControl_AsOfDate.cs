/*
 * A report-options panel with a single "As of:" date picker, which IDateControl_DateView exposes
 * as FromDate while DateSelector and ToDate return null. The constructor builds nothing. The
 * children come from InitializeComponent, which runs only when the base class's Initialize calls
 * InitializeThisControl, so FromDate is null until then.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.ReportOptions
{
    [DesignTimeVisible(true)]
    public class DateControl_AsOfDate : ReportUserControlBase, IDateControl_DateView
    {
        private ZenvatoDateTimePicker m_fromDate;
        private Label m_fromDateLbl;

        public DateControl_AsOfDate()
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

        /// <summary>
        /// Null because this layout has no range selector, so code written against
        /// IDateControl_DateView has to allow for it here.
        /// </summary>
        public ComboBox DateSelector
        {
            get
            {
                return null;
            }
        }
        public ZenvatoDateTimePicker FromDate
        {
            get
            {
                return m_fromDate;
            }
        }
        public ZenvatoDateTimePicker ToDate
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
			this.m_fromDate = new Sage.Zenvato.UI.Controls.ZenvatoDateTimePicker();
            this.m_fromDateLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_fromDate
            // 
            this.m_fromDate.BoldedDates = new System.DateTime[0];
            this.m_fromDate.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.m_fromDate.DisplayDateFormat = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_fromDate.Location = new System.Drawing.Point(50, 24);
            this.m_fromDate.MonthlyBoldedDates = new System.DateTime[0];
            this.m_fromDate.Name = "m_fromDate";
            this.m_fromDate.Size = new System.Drawing.Size(258, 22);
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
            // DateControl_AsOfDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_fromDateLbl);
            this.Controls.Add(this.m_fromDate);
            this.Name = "DateControl_AsOfDate";
            this.Size = new System.Drawing.Size(329, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
