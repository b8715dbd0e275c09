using System.ComponentModel;
using System.Windows.Forms;
using Privolia.UI.Controls.GridView;
using Xunit;

namespace Privolia.UI.Controls.Tests
{
    public class MendTests
    {
        static readonly CurrencyInfoNULL Dollars = new CurrencyInfoNULL { DecPlace = 2, Symbol = "$", DecSep = '.', ThouSep = ',', IsHome = false, CurrCode = "USD" };

        [Fact]
        public void NumberTypedIntoTheGridIsStoredOnItsLine()
        {
            var lines = new SortableBindingList<InvoiceLine> { new InvoiceLine { Vendor = "Acme", Qty = 3 } };
            var info = new GridViewInfo { ID = 8, DataSource = lines };
            info.ColumnList.Add(new TextGridColumnInfo { ColumnID = 1, DataPropertyName = "Vendor", HeaderText = "Vendor", Width = 100 });
            info.ColumnList.Add(new NumberGridColumnInfo { ColumnID = 2, UnboundDataProperty = "Qty", HeaderText = "Qty", Width = 60 });

            using (var form = new FormWithGridView { Model = new InvoiceModel() })
            {
                var grid = new SimplyGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
                form.Controls.Add(grid);
                GridViewUtility.LoadAndInitializeGridView(grid, info, form, form.Model);
                form.Show();
                Application.DoEvents();

                grid.CurrentCell = grid.Rows[0].Cells[1];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "7";
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Application.DoEvents();

                Assert.Equal(7, lines[0].Qty);
            }
        }

        [Fact]
        public void CopyingAnEmptyCellCopiesNothing()
        {
            var lines = new SortableBindingList<InvoiceLine> { new InvoiceLine { Vendor = null, Qty = 1 } };
            var info = new GridViewInfo { ID = 10, DataSource = lines };
            info.ColumnList.Add(new TextGridColumnInfo { ColumnID = 1, DataPropertyName = "Vendor", HeaderText = "Vendor", Width = 100 });

            using (var form = new FormWithGridView { Model = new InvoiceModel() })
            {
                var grid = new SimplyGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
                form.Controls.Add(grid);
                GridViewUtility.LoadAndInitializeGridView(grid, info, form, form.Model);
                form.Show();
                Application.DoEvents();

                grid.CurrentCell = grid.Rows[0].Cells[0];
                Clipboard.SetText("before");
                grid.HandleGridCopy();
                Assert.Equal("", Clipboard.GetText());
            }
        }

        [Fact]
        public void FirstDisplayCellOfARowIsItsFirstColumn()
        {
            var lines = new SortableBindingList<InvoiceLine> { new InvoiceLine { Vendor = "Acme", Qty = 3 } };
            var info = new GridViewInfo { ID = 11, DataSource = lines };
            info.ColumnList.Add(new TextGridColumnInfo { ColumnID = 1, DataPropertyName = "Vendor", HeaderText = "Vendor", Width = 100 });
            info.ColumnList.Add(new NumberGridColumnInfo { ColumnID = 2, UnboundDataProperty = "Qty", HeaderText = "Qty", Width = 60 });

            using (var form = new FormWithGridView { Model = new InvoiceModel() })
            {
                var grid = new SimplyGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
                form.Controls.Add(grid);
                GridViewUtility.LoadAndInitializeGridView(grid, info, form, form.Model);
                form.Show();
                Application.DoEvents();

                Assert.Equal(0, grid.GetFirstDisplayCell(0).ColumnIndex);
            }
        }

        [Fact]
        public void SplittingTenDollarsInThreeKeepsTheCentInTheRemainder()
        {
            var remainder = new Money(0, Dollars);
            Money piece = new Money(10, Dollars).DivideWithRemainder(3, ref remainder);
            Assert.Equal(3.33, piece.Amount);
            Assert.Equal(0.01, remainder.Amount);
        }

        [Fact]
        public void SecondMinusSignIsRefused()
        {
            Assert.True(Validator.IsInvalidDecimalInput('-', "-12", 2, 0, 0));
            Assert.False(Validator.IsInvalidDecimalInput('-', "12", 2, 0, 0));
        }

        public class Vendor
        {
            public string Name;
            public override string ToString() { return Name; }
        }

        public class Payee
        {
            public Vendor Vendor { get; set; }
        }

        [Fact]
        public void SortingByAPropertyThatIsNotComparableOrdersByItsText()
        {
            var list = new SortableBindingList<Payee>
            {
                new Payee { Vendor = new Vendor { Name = "Globex" } },
                new Payee { Vendor = new Vendor { Name = "Acme" } },
            };
            ((IBindingList)list).ApplySort(TypeDescriptor.GetProperties(typeof(Payee))["Vendor"], ListSortDirection.Ascending);
            Assert.Equal("Acme", list[0].Vendor.Name);
        }
    }
}
