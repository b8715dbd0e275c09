using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// Calendar-month fiscal years: the first month and year of the fiscal year, the month and year
    /// from which transactions are converted, and the first payroll year. Fiscal years run from 1990
    /// (the wizard selects year Y as index Y - 1990); the other year lists start at this year.
    /// </summary>
    [DesignTimeVisible(false)]
    public class FirstPeriodOfFiscalYearPageControl : BasePageControl
    {
        private const int FIRST_FISCAL_YEAR = 1990;

        public FirstPeriodOfFiscalYearPageControl()
        {
            int thisYear = DateTime.Now.Year;
            FiscalYearStartDateLabel = AddLabel("lblFiscalYearStartDate", "First month of your fiscal year:", 20);
            MonthCombo = AddCombo("cboMonth", 40, 20, Months());
            YearCombo = AddCombo("cboYear", 40, 200, Years(FIRST_FISCAL_YEAR, thisYear + 1));
            FiscalYearStartSuggestionLabel = AddLabel("lblFiscalYearStartSuggestion", "This is the fiscal year of your QuickBooks company.", 70);
            AddLabel("lblStartDate", "Convert transactions from:", 110);
            StartDateMonthCombo = AddCombo("cboStartDateMonth", 130, 20, Months());
            StartDateYearCombo = AddCombo("cboStartDateYear", 130, 200, Years(thisYear, FIRST_FISCAL_YEAR));
            AddLabel("lblFirstPayrollYear", "First payroll year:", 170);
            FirstPayrollYearCombo = AddCombo("cboFirstPayrollYear", 190, 20, Years(thisYear, thisYear - 1));
        }

        public ComboBox MonthCombo { get; }

        public ComboBox YearCombo { get; }

        public ComboBox StartDateMonthCombo { get; }

        public ComboBox StartDateYearCombo { get; }

        public ComboBox FirstPayrollYearCombo { get; }

        public Label FiscalYearStartDateLabel { get; }

        public Label FiscalYearStartSuggestionLabel { get; }

        private static object[] Months()
        {
            object[] months = new object[12];
            for (int i = 0; i < 12; i++)
                months[i] = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(i + 1);
            return months;
        }

        /// <summary>The years from <paramref name="from"/> to <paramref name="to"/>, either way round.</summary>
        internal static object[] Years(int from, int to)
        {
            int step = from <= to ? 1 : -1;
            object[] years = new object[Math.Abs(to - from) + 1];
            for (int i = 0; i < years.Length; i++)
                years[i] = (from + i * step).ToString(CultureInfo.InvariantCulture);
            return years;
        }

        private Label AddLabel(string name, string text, int top)
        {
            Label label = new Label { Name = name, Text = text, Location = new Point(20, top), AutoSize = true };
            Controls.Add(label);
            return label;
        }

        private ComboBox AddCombo(string name, int top, int left, object[] items)
        {
            ComboBox combo = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(left, top), Width = 160 };
            combo.Items.AddRange(items);
            Controls.Add(combo);
            return combo;
        }
    }
}
