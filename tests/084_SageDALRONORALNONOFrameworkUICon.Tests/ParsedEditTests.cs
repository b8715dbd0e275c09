using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Xunit;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls.Tests
{
    /// <summary>A shown form (en-US) holding the controls under test and a button to take the focus.</summary>
    internal sealed class EditForm : IDisposable
    {
        public readonly Form Form = new Form();
        public readonly Button Other = new Button();

        public EditForm(params Control[] controls)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Application.CurrentCulture = new CultureInfo("en-US");
            int top = 0;
            foreach (Control c in controls) { c.Top = top; top += 30; Form.Controls.Add(c); }
            Other.Top = top;
            Form.Controls.Add(Other);
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>Types the text into the box as a user would and tabs away; true when the focus could leave.</summary>
        public bool Type(TextBox box, string text)
        {
            box.Focus();
            Application.DoEvents();
            box.SelectAll();
            box.SelectedText = text;
            Other.Focus();
            Application.DoEvents();
            return !box.Focused;
        }

        public void Dispose() { Form.Dispose(); }
    }

    public class ParsedEditTests
    {
        static SageTextBox Make(string kind)
        {
            switch (kind)
            {
                case "date": return new SageDateEdit();
                case "timespan": return new SageTimeSpanEdit();
                case "currency": return new SageDecimalEdit { DisplayFormatMode = DecimalFormatMode.Currency };
                default: return new SageInt32Edit();
            }
        }

        [Theory]
        [InlineData("date", "3/15/2024", "3/15/2024 12:00:00 AM", "3/15/2024", "13/45/2024")]
        [InlineData("timespan", "1:30", "01:30:00", "1:30", "abc")]
        [InlineData("currency", "1234.5", "1234.50", "$1,234.50", "12a")]
        [InlineData("number", "1,234", "1234", "1234", "1.5.6")]
        public void TypedTextIsParsedAndShownFormattedAndABadEntryKeepsTheFocus(string kind, string good, string value, string shown, string bad)
        {
            SageTextBox box = Make(kind);
            using (var form = new EditForm(box))
            {
                Assert.True(form.Type(box, good));
                Assert.EndsWith("parsedValue=" + value, box.ToString());
                Assert.Equal(shown, box.Text);
                Assert.Null(box.YourValidationProblem);

                Assert.False(form.Type(box, bad));
                Assert.Equal(ValidationResult.InvalidFormat, box.YourValidationProblem.Result);
                Assert.EndsWith("parsedValue=" + value, box.ToString());
            }
        }

        [Fact]
        public void ValuesOutsideTheLimitsAreRefusedAsRangeViolations()
        {
            var number = new SageInt32Edit { MinValue = 1, MaxValue = 100 };
            var date = new SageDateEdit { MaxDate = new DateTime(2024, 12, 31) };
            using (var form = new EditForm(number, date))
            {
                Assert.False(form.Type(number, "101"));
                Assert.Equal(ValidationResult.MaxMinViolation, number.YourValidationProblem.Result);
                Assert.True(form.Type(number, "100"));
                Assert.Equal(100, number.Value);

                Assert.False(form.Type(date, "1/1/2025"));
                Assert.Equal(ValidationResult.MaxMinViolation, date.YourValidationProblem.Result);
                Assert.True(form.Type(date, "12/31/2024"));
                Assert.Equal(new DateTime(2024, 12, 31), date.Value);
            }
        }

        [Fact]
        public void DateTimePickerTakesTypedDatesAndKeepsTheFocusOnABadOne()
        {
            var picker = new SageDateTimePicker();
            using (var form = new EditForm(picker))
            {
                picker.Focus(); Application.DoEvents();
                picker.Text = "3/15/2024";
                form.Other.Focus(); Application.DoEvents();
                Assert.Equal(new DateTime(2024, 3, 15), picker.NullableValue);
                Assert.Equal("Friday, March 15, 2024", picker.Text);

                picker.Focus(); Application.DoEvents();
                picker.Text = "nonsense";
                form.Other.Focus(); Application.DoEvents();
                Assert.True(picker.ContainsFocus);
                Assert.Equal(new DateTime(2024, 3, 15), picker.NullableValue);
            }
        }

        public sealed class Account
        {
            public Account(string code, string name) { Code = code; Name = name; }
            public string Code { get; private set; }
            public string Name { get; private set; }
        }

        [Fact]
        public void DropDownFillsFromItsDataSourceAndPicksTheItemTyped()
        {
            var combo = new SageComboBoxEx { DropDownStyle = ComboBoxStyle.DropDownList };
            using (var form = new EditForm(combo))
            {
                var accounts = new List<Account> { new Account("1000", "Cash"), new Account("1200", "Receivables"), new Account("2000", "Payables") };
                combo.DisplayMember = "Name";
                combo.DataSource = accounts;

                combo.Text = "Receivables";
                Assert.Same(accounts[1], combo.SelectedItem);
                Assert.Equal(1, combo.SelectedIndex);

                // A drop-down list takes only the text of one of its items.
                combo.Text = "Inventory";
                Assert.Equal("Receivables", combo.Text);

                combo.SelectedIndex = 2;
                Assert.Equal("Payables", combo.Text);
            }
        }

        [Fact]
        public void GridCellsShowTheDisplayFormatAndParseEditedText()
        {
            var grid = new DataGridView { AllowUserToAddRows = false };
            var amount = new SageDecimalEditGridColumn { DisplayFormatMode = DecimalFormatMode.Currency, Name = "Amount" };
            var due = new SageDateEditGridColumn { Name = "Due", DisplayDateFormat = DateTimePickerFormat.Long };
            var qty = new SageInt32EditGridColumn { Name = "Qty", MinValue = 0, MaxValue = 999 };
            grid.Columns.AddRange(amount, due, qty);
            using (var form = new EditForm(grid))
            {
                grid.Rows.Add(1234.5m, new DateTime(2024, 3, 15), 12);
                DataGridViewRow row = grid.Rows[0];
                Assert.Equal("$1,234.50", row.Cells[0].FormattedValue);
                Assert.Equal("Friday, March 15, 2024", row.Cells[1].FormattedValue);
                Assert.Equal("12", row.Cells[2].FormattedValue);

                DataGridViewCell amountCell = row.Cells[0];
                Assert.Equal(99.95m, amountCell.ParseFormattedValue("99.95", amountCell.InheritedStyle, null, null));
                Assert.Throws<FormatException>(() => amountCell.ParseFormattedValue("9x", amountCell.InheritedStyle, null, null));
                DataGridViewCell dueCell = row.Cells[1];
                Assert.Equal(new DateTime(2025, 1, 2), dueCell.ParseFormattedValue("1/2/2025", dueCell.InheritedStyle, null, null));
                Assert.Equal(DBNull.Value, dueCell.ParseFormattedValue("", dueCell.InheritedStyle, null, null));
                // The column's limits reach its cells: no sign is allowed in a 0..999 column.
                DataGridViewCell qtyCell = row.Cells[2];
                Assert.Throws<FormatException>(() => qtyCell.ParseFormattedValue("-5", qtyCell.InheritedStyle, null, null));

                // A cell that changes its own style leaves its neighbours on the column's.
                grid.Rows.Add(5m, null, 1);
                ((SageDecimalEditGridCell)grid.Rows[1].Cells[0]).DisplayFormatMode = DecimalFormatMode.Numeric;
                Assert.Equal("5.00", grid.Rows[1].Cells[0].FormattedValue);
                Assert.Equal("$1,234.50", row.Cells[0].FormattedValue);
            }
        }

        [Fact]
        public void MarkupLabelSplitsItsTextIntoHotSpots()
        {
            var label = new SageLabel { AutoSize = false, Width = 300 };
            using (var form = new EditForm(label))
            {
                label.MarkupText = "<SageLabelMarkup><HotSpot Type=\"Text\">Read the </HotSpot>" +
                    "<HotSpot Type=\"SolidUnderline\" ID=\"terms\" HelpId=\"42\" Bold=\"true\">terms</HotSpot></SageLabelMarkup>";
                Assert.Equal("Read the terms", label.Text);
                HotSpotInfo[] spots = label.HotSpots;
                Assert.Equal(2, spots.Length);
                Assert.Equal(Enum_HotSpotType.SolidUnderline, spots[1].Type);
                Assert.Equal("terms", spots[1].ID);
                Assert.True(spots[1].Bold);
                Assert.Equal(9, spots[1].CharIndex);

                Assert.ThrowsAny<InvalidOperationException>(() => label.MarkupText = "<SageLabelMarkup><HotSpot Type=\"Blink\">x</HotSpot></SageLabelMarkup>");
            }
        }

        [Fact]
        public void TimeEditKeepsAfternoonTimesUnderA24HourClock()
        {
            DateTimeFormatInfo clock24 = (DateTimeFormatInfo)CultureInfo.InvariantCulture.DateTimeFormat.Clone();
            clock24.AMDesignator = clock24.PMDesignator = "";
            clock24.ShortTimePattern = "HH:mm";
            var box = new SageDateEdit { EditDateFormat = DateTimePickerFormat.Time, DisplayDateFormat = DateTimePickerFormat.Time, EditDateFormatProvider = clock24 };
            using (var form = new EditForm(box))
            {
                box.Value = new DateTime(2024, 3, 15, 15, 30, 0);
                // Entering and leaving the box parses its own edit text back.
                box.Focus(); Application.DoEvents();
                form.Other.Focus(); Application.DoEvents();
                Assert.Equal(15, box.Value.Hour);
            }
        }

        [Fact]
        public void TimeSpanFractionIsReadTheSameUnderACommaCulture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new TimeSpan(5, 30, 0), new SageTimeSpanParser().Parse("5.5", new SageTimeSpanFormatProvider()));
            }
            finally { Thread.CurrentThread.CurrentCulture = before; }
        }

        [Fact]
        public void HotSpotTextCollapsesDoubledAmpersandsBeforeATrailingOne()
        {
            var region = new HotSpotRegion { Width = 300 };
            using (var form = new EditForm(region))
            {
                region.MarkupText = "<SageLabelMarkup><HotSpot Type=\"Text\">Fish &amp;&amp; chips &amp;</HotSpot></SageLabelMarkup>";
                Assert.Equal("Fish & chips &", region.Text);
            }
        }

        [Fact]
        public void DateTimePickerCellTakesBoldedDatesAfterAnArrayIsSet()
        {
            var grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.Add(new SageDateTimePickerGridColumn { Name = "When" });
            using (var form = new EditForm(grid))
            {
                grid.Rows.Add(new DateTime(2024, 3, 15));
                var cell = (SageDateTimePickerGridCell)grid.Rows[0].Cells[0];
                DateTime[] dates = { new DateTime(2024, 3, 1) };
                cell.BoldedDates = dates;
                cell.AddBoldedDate(new DateTime(2024, 3, 8));
                cell.MonthlyBoldedDates = dates;
                cell.AddMonthlyBoldedDate(new DateTime(2024, 3, 8));
                cell.AnnuallyBoldedDates = dates;
                cell.RemoveAnnuallyBoldedDate(new DateTime(2024, 3, 1));
                Assert.Equal(new[] { new DateTime(2024, 3, 1), new DateTime(2024, 3, 8) }, cell.BoldedDates);
                Assert.Equal(2, cell.MonthlyBoldedDates.Length);
                Assert.Empty(cell.AnnuallyBoldedDates);
                Assert.Equal(new DateTime(2024, 3, 1), dates[0]);
            }
        }
    }
}
