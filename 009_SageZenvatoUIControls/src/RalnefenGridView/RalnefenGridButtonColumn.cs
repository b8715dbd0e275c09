using System.Windows.Forms;
using System.ComponentModel;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// Button column for with relevant cell template asiggnment. 
    /// Should be used instead of DataGridViewButtonColumn
    /// </summary>
    [ToolboxItem(false)]
    public class RalnefenGridButtonColumn : DataGridViewButtonColumn
    {
        /// <summary>
        /// Implements a column type that uses the RalneFenGridView button cell.
        /// </summary>
        public RalnefenGridButtonColumn()
        {
            // The template makes every new cell in this column a RalnefenGridButtonCell, so
            // read-only greying applies.
            this.CellTemplate = new RalnefenGridButtonCell();
        }//eof constructor
    }//end class
}
