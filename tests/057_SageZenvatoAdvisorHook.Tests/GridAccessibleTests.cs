using Xunit;

namespace Sage.Zenvato.Advisor.Hook.Tests
{
    public class GridAccessibleTests
    {
        [Fact]
        public void ANativeGridReportsTheChangedCellWithItsRow()
        {
            IGridCOMAccessible fromNative = new GridAccessible();
            var grid = (IGridAccessible)fromNative.getObject();
            string column = null; string[] headings = null; object[] row = null;
            grid.CellChange += (sender, c, h, r) => { column = c; headings = h; row = r; };

            fromNative.setControlInformation("grid", "MFC");
            fromNative.setColmnHeadings(new[] { "Item", "Qty" });
            fromNative.setColmnHeadings(null);
            fromNative.setRowData(new object[] { "Widget", 3 });
            fromNative.throwCellChange("Qty");

            Assert.Equal("grid", grid.LocalizedControlType);
            Assert.Equal("Qty", column);
            Assert.Equal(new[] { "Item", "Qty" }, headings);
            Assert.Equal(new object[] { "Widget", 3 }, row);
        }
    }
}
