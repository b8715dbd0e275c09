/*
 * Contract for a boolean column with header info that reads a row's value and sets it through cell
 * events.
 */
namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// IBooleanHeaderColumn interface
    /// </summary>
    public interface IBooleanHeaderColumn
    {
        BooleanColumnHeaderInfo BooleanColumnHeaderInfo { get; set; }
        int ColumnID { get; }
        bool GetValue(int rowIndex);
        void DoCellEventsAndSetValue(int rowIndex, object value);
    }
}
