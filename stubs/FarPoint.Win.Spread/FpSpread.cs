// Stands in for the spreadsheet control library FarPoint.Win.Spread (a vendor assembly no registry
// serves): the spreadsheet control, over the WinForms DataGridView, with what 018's grids call:
// the operation mode (read-only or single selection), the selection style, and whether bound data
// sizes the columns to their contents.
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    public enum OperationMode { Normal, ReadOnly, RowMode, SingleSelect, MultiSelect, ExtendedSelect }

    public enum SelectionStyles { None, SelectionColors, SelectionRenderer, Both }

    public class FpSpread : DataGridView
    {
        private OperationMode m_operationMode = OperationMode.Normal;

        public FpSpread()
        {
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
        }

        /// <summary>ReadOnly and the selection modes make the sheet read-only; single select picks one row.</summary>
        public OperationMode OperationMode
        {
            get { return m_operationMode; }
            set
            {
                m_operationMode = value;
                ReadOnly = value != OperationMode.Normal;
                MultiSelect = value == OperationMode.MultiSelect || value == OperationMode.ExtendedSelect || value == OperationMode.Normal;
                if (value != OperationMode.Normal)
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
        }

        /// <summary>Whether bound data sizes the columns to their contents.</summary>
        public bool DataAutoSizeColumns
        {
            get { return AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.AllCells; }
            set { AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.AllCells : DataGridViewAutoSizeColumnsMode.None; }
        }
    }
}

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>A cell that shows text.</summary>
    public class TextCellType : DataGridViewTextBoxCell
    {
    }
}
