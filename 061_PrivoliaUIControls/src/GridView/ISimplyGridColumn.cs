/*
 * Shared contract for grid columns. It exposes the underlying DataGridViewColumn, an ID, drill
 * info and flags, and answers read-only and tab questions per row, either by row index or by row
 * data object.
 */
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    public interface ISimplyGridColumn
    {
        DataGridViewColumn DataGridViewColumn { get; }
        int ColumnID { get; set; }
        ColumnDrillInfo ColumnDrillInfo { get; set; }
        bool Required { get; set; }
        bool GreyoutReadOnly { get; set; }
        bool OriginalReadOnly { get; set; }
        bool CanTabWhenReadOnly(int rowIndex);
        bool CanTabWhenReadOnly(object rowData);
        bool IsReadOnly(int rowIndex);
        bool IsReadOnly(object row);
    }
}
