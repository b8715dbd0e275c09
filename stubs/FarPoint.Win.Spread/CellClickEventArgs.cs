// Stands in for the spreadsheet control library FarPoint.Win.Spread (a vendor assembly no registry
// serves): the cell click event that 018's grids raise (which sheet view, cell, mouse button,
// and whether a header was clicked).
using System;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(SpreadView view, int row, int column, int x, int y, MouseButtons button, bool columnHeader, bool rowHeader)
        {
            View = view;
            Row = row;
            Column = column;
            X = x;
            Y = y;
            Button = button;
            ColumnHeader = columnHeader;
            RowHeader = rowHeader;
        }

        public SpreadView View { get; }
        public int Row { get; }
        public int Column { get; }
        public int X { get; }
        public int Y { get; }
        public MouseButtons Button { get; }
        public bool ColumnHeader { get; }
        public bool RowHeader { get; }
    }

    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    public partial class SpreadView
    {
        /// <summary>The sheet shown (one sheet per view here).</summary>
        public int ActiveSheetIndex { get; set; }
    }
}
