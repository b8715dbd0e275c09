using System;
using System.Drawing;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    /// <summary>
    /// Date range page (missing from the first commit): the period whose payroll is totalled, by default
    /// the current calendar quarter. Next hands the range to the adapter; an end before the start is refused.
    /// </summary>
    public class SelectDatesPage : Covid19PayrollWizardPage
    {
        private HTMLLabel HTMLLabel1;
        private Label StartLabel;
        private DateTimePicker StartDatePicker;
        private Label EndLabel;
        private DateTimePicker EndDatePicker;

        public SelectDatesPage(Covid19PayrollWizardForm frmParent) : base(frmParent, false)
        {
            DateTime dtToday = DateTime.Today;
            DateTime dtQuarterStart = new DateTime(dtToday.Year, (dtToday.Month - 1) / 3 * 3 + 1, 1);
            HTMLLabel1 = new HTMLLabel { Location = new Point(0, 0), Size = new Size(Width, 95) };
            StartLabel = new Label { Text = "Start Date:", Location = new Point(45, 110), AutoSize = true };
            StartDatePicker = new DateTimePicker { Location = new Point(180, 106), Size = new Size(200, 29), Format = DateTimePickerFormat.Short, Value = dtQuarterStart, TabIndex = 0 };
            EndLabel = new Label { Text = "End Date:", Location = new Point(45, 150), AutoSize = true };
            EndDatePicker = new DateTimePicker { Location = new Point(180, 146), Size = new Size(200, 29), Format = DateTimePickerFormat.Short, Value = dtQuarterStart.AddMonths(3).AddDays(-1), TabIndex = 1 };
            Controls.Add(HTMLLabel1);
            Controls.Add(StartLabel);
            Controls.Add(StartDatePicker);
            Controls.Add(EndLabel);
            Controls.Add(EndDatePicker);
            HTMLLabel1.Text = "Select the dates<div style=\"margin: 20px 40px\">Enter the first and last <b>check dates</b> of the period to total.</div>";
        }

        public override bool OnNext()
        {
            DateTime dtStartDate = StartDatePicker.Value.Date;
            DateTime dtEndDate = EndDatePicker.Value.Date;
            if (dtEndDate < dtStartDate)
            {
                MessageBox.Show(FindForm(), "The end date must not be before the start date.", "Covid-19 Payroll Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            AppAdapter.SetDateRange(dtStartDate, dtEndDate);
            return true;
        }
    }
}
