using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Privolia.UI.Controls.GridView;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Xunit;

namespace Privolia.UI.Controls.Tests
{
    public class InvoiceLine
    {
        public string Vendor { get; set; }
        public Money Amount { get; set; }
        public DateTime? Due { get; set; }
        public int Qty { get; set; }
    }

    /// <summary>A model written as the program's are: a ModelWithGridView with a date filter.</summary>
    public class InvoiceModel : ModelWithGridView
    {
        SimplyBaseDate m_startDate = new SimplyBaseDate(new DateTime(2024, 1, 1));

        public SimplyBaseDate StartDate
        {
            get { return m_startDate; }
            set { PrePropertySet("StartDate", m_startDate, value); m_startDate = value; PostPropertySet("StartDate", value); }
        }
    }

    public class GridTests
    {
        static readonly CurrencyInfoNULL Dollars = new CurrencyInfoNULL { DecPlace = 2, Symbol = "$", DecSep = '.', ThouSep = ',', IsHome = false, CurrCode = "USD" };

        static void UseEnglish()
        {
            Thread.CurrentThread.CurrentCulture = Application.CurrentCulture = new CultureInfo("en-US");
        }

        [Fact]
        public void DeclaredGridShowsTypedColumnsAndSavesItsLayoutWhenTheFormCloses()
        {
            UseEnglish();
            var lines = new SortableBindingList<InvoiceLine>
            {
                new InvoiceLine { Vendor = "Acme", Amount = new Money(1234.5, Dollars), Due = new DateTime(2024, 3, 15), Qty = 3 },
                new InvoiceLine { Vendor = "Globex", Amount = new Money(-20, Dollars), Due = null, Qty = 0 },
            };
            var info = new GridViewInfo { ID = 7, DataSource = lines };
            info.ColumnList.Add(new TextGridColumnInfo { ColumnID = 1, DataPropertyName = "Vendor", HeaderText = "Vendor", Width = 100 });
            info.ColumnList.Add(new MoneyGridColumnInfo { ColumnID = 2, DataPropertyName = "Amount", HeaderText = "Amount", Width = 100, ShowSymbol = true });
            info.ColumnList.Add(new DateGridColumnInfo(new SimplyBaseDate()) { ColumnID = 3, DataPropertyName = "Due", HeaderText = "Due", Width = 100 });
            info.ColumnList.Add(new NumberGridColumnInfo { ColumnID = 4, DataPropertyName = "Qty", UnboundDataProperty = "Qty", HeaderText = "Qty", Width = 60, ShowZeroAsEmpty = true });
            info.ColumnList.Add(new AutoFilterTextBoxColumnInfo { ColumnID = 5, DataPropertyName = "Vendor", HeaderText = "Filter", Width = 80, FilteringEnabled = true });

            var form = new FormWithGridView { Model = new InvoiceModel() };
            var grid = new SimplyGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            form.Controls.Add(grid);
            GridViewUtility.LoadAndInitializeGridView(grid, info, form, form.Model);
            form.Show();
            Application.DoEvents();

            Assert.Same(info, form.GridViews[grid]);
            DataGridViewRow acme = grid.Rows[0], globex = grid.Rows[1];
            Assert.Equal("Acme", acme.Cells[0].FormattedValue);
            Assert.Equal("$1,234.50", acme.Cells[1].FormattedValue);
            Assert.Equal("03/15/24", acme.Cells[2].FormattedValue);
            Assert.Equal("3", acme.Cells[3].FormattedValue);
            Assert.Equal("", globex.Cells[2].FormattedValue);
            Assert.Equal("", globex.Cells[3].FormattedValue);
            Assert.IsType<AutoFilterColumnHeaderCell>(grid.Columns[4].HeaderCell);
            Assert.Equal(new[] { "(All)", "Acme", "Globex" }, ((AutoFilterColumnHeaderCell)grid.Columns[4].HeaderCell).GetFilterValues());

            grid.Columns[0].Width = 150;
            grid.Columns[3].Visible = false;
            form.Close();
            Application.DoEvents();
            Assert.Equal(150, info.GetColumnByColumnID(1).Width);
            Assert.True(info.GetColumnByColumnID(4).Hidden);
        }

        [Fact]
        public void DatePickerTextParsesTypedDatesIntoItsBoundModel()
        {
            UseEnglish();
            var model = new InvoiceModel();
            var picker = new DatePickerText();
            var other = new Button { Top = 40 };
            int changes = 0;
            using (var form = new FormWithGridView { Model = model })
            {
                form.Controls.AddRange(new Control[] { picker, other });
                picker.DatePickerDateChanged += delegate { changes++; };
                picker.SetValidateDate(() => picker.Date.IsValidDateInRange());
                form.MyBindingAgent.AddControlMapping(model, new DatePickerBinding(picker, model.GetType(), "StartDate"));
                form.Show();
                Application.DoEvents();
                Assert.Equal("01/01/24", picker.DateControl.Text);

                picker.DateControl.Focus();
                picker.DateControl.Text = "3/15/2024";
                other.Focus();
                Application.DoEvents();
                Assert.Equal(new DateTime(2024, 3, 15), model.StartDate.Date);
                Assert.Equal("03/15/24", picker.DateControl.Text);
                Assert.Equal(1, changes);

                // Text that is no date is refused by the form's check and keeps the focus.
                picker.DateControl.Focus();
                picker.DateControl.Text = "13/45/2024";
                other.Focus();
                Application.DoEvents();
                Assert.True(picker.DateControl.Focused);
                Assert.Equal(new DateTime(2024, 3, 15), model.StartDate.Date);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void ProcessingDialogRunsItsTaskChainAndReportsAnUnauthorizedFailure()
        {
            var first = new ProcessingTask { TaskData = 20, ProcessingMsg = "Counting" };
            var second = new ProcessingTask { TaskData = 2 };
            first.SuccessBranch = second;
            first.DoActualTaskAsync += data => Task.Run(() => (object)((int)data + 1));
            second.DoActualTaskAsync += data => Task.FromResult((object)((int)data * 10));
            new ProcessingDialog("Working").ProcessingTask(first, null);
            Assert.Equal(21, first.ResultData);
            Assert.Equal(20, second.ResultData);

            var failing = new ProcessingTask { ProcessingMsg = "Uploading" };
            failing.DoActualTaskAsync += data => Task.Run<object>(() =>
            {
                throw new ProcessingException("denied", null) { APICallResult = (int)System.Net.HttpStatusCode.Forbidden, FailingMessage = "No access" };
            });
            // The failed dialog waits for OK; press it once it shows.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.OfType<ProcessingForm>().FirstOrDefault();
                Button ok = dialog == null ? null : dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Visible);
                if (ok != null) { timer.Stop(); ok.PerformClick(); }
            };
            timer.Start();
            new ProcessingDialog("Working").ProcessingTask(failing, () => true);
            timer.Dispose();
            Assert.True(failing.Unauthorized);
            Assert.Null(failing.ResultData);
        }
    }
}
