/*
 * Holds the argument objects passed by ref to a variable column's row-added and pre-cell-enter
 * callbacks. Each constructor fills only the row and column position. The cell fields, and the
 * rows-added event data in the first class, start unset and are left for the caller or callback to
 * fill in.
 */
using System.Collections.Specialized;       //for string dictionary
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    #region RalnefenGrid Event Args

    #region AdjustRowCellTypeEventArgs
    public class AdjustRowCellTypeEventArgs
    {
        /// <summary>
        /// Position of the cell being adjusted. It is set from the constructor's row and column
        /// arguments.
        /// </summary>
        public RowColumn RowCol;
        public DataGridViewRowsAddedEventArgs e;
        public DataGridViewCell CurrentCell;
        /// <summary>
        /// Callbacks can put a replacement cell here. Because the argument object is passed by ref,
        /// the caller can read it back.
        /// </summary>
        public DataGridViewCell NewCell;

        public AdjustRowCellTypeEventArgs(
            int row, int col)
        {
            RowCol.Row = row;
            RowCol.Column = col;
        }//END AdjustRowCellTypeEventArgs::AdjustRowCellTypeEventArgs()
    } //End Class AdjustRowCellTypeEventArgs
    #endregion


    #region PreCellEnterEventArgs
    public class PreCellEnterEventArgs
    {
        public RowColumn RowCol;
        public DataGridViewCell CurrentCell;
        public DataGridViewCell NewCell;

        public PreCellEnterEventArgs(
            int row, int col)
        {
            RowCol.Row = row;
            RowCol.Column = col;
        } //END PreCellEnterEventArgs::PreCellEnterEventArgs()
    } //End Class PreCellEnterEventArgs
    #endregion
    #endregion
}
