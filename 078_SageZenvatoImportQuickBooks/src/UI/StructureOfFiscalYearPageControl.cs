using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// Fiscal years that are not calendar months: the start date, the number of periods (12 or 13),
    /// the period from which data are entered and the first payroll year.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StructureOfFiscalYearPageControl : BasePageControl
    {
        public StructureOfFiscalYearPageControl()
        {
            int thisYear = DateTime.Now.Year;
            AddLabel("Fiscal year starts on:", 20);
            DateStartDatePicker = new DateTimePicker { Name = "dtpDateStart", Format = DateTimePickerFormat.Short, Location = new Point(20, 40) };
            Controls.Add(DateStartDatePicker);
            AddLabel("Number of accounting periods:", 80);
            NumberOfPeriodsComboBox = AddCombo("cboNumberOfPeriods", 100, new object[] { "12", "13" });
            NumberOfPeriodsComboBox.SelectedIndexChanged += (s, e) => FillPeriods();
            AddLabel("First period of data:", 140);
            FirstPeriodOfDataComboBox = AddCombo("cboFirstPeriodOfData", 160, new object[0]);
            AddLabel("First payroll year:", 200);
            FirstPayrollYearComboBox = AddCombo("cboFirstPayrollYear", 220, FirstPeriodOfFiscalYearPageControl.Years(thisYear, thisYear - 1));
            FillPeriods();
        }

        public DateTimePicker DateStartDatePicker { get; }

        public ComboBox NumberOfPeriodsComboBox { get; }

        public ComboBox FirstPeriodOfDataComboBox { get; }

        public ComboBox FirstPayrollYearComboBox { get; }

        public void StructureOfFiscalYearPageControl_SetFocus()
        {
            DateStartDatePicker.Focus();
        }

        /// <summary>Periods 1 to the chosen number (12 while none is chosen); the first is selected.</summary>
        private void FillPeriods()
        {
            int periods = NumberOfPeriodsComboBox.SelectedIndex == -1 ? 12 : Convert.ToInt32(NumberOfPeriodsComboBox.SelectedItem);
            FirstPeriodOfDataComboBox.Items.Clear();
            for (int i = 1; i <= periods; i++)
                FirstPeriodOfDataComboBox.Items.Add(i.ToString());
            FirstPeriodOfDataComboBox.SelectedIndex = 0;
        }

        private void AddLabel(string text, int top)
        {
            Controls.Add(new Label { Text = text, Location = new Point(20, top), AutoSize = true });
        }

        private ComboBox AddCombo(string name, int top, object[] items)
        {
            ComboBox combo = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(20, top), Width = 160 };
            combo.Items.AddRange(items);
            Controls.Add(combo);
            return combo;
        }
    }
}
