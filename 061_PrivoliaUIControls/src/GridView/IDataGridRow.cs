using Privolia.UI.Controls.GridView;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This is used to get the styles for a row in the grid
    /// </summary>
    public interface IDataGridRow
    {
        /// <summary>
        /// These flags are read when a row's style is chosen. Error and info-only states change how
        /// the row is drawn.
        /// </summary>
        bool ReadOnly { get; }
        bool IsErrorState { get; }
        bool IsInfoOnly { get; }
        bool IsCustomAlternate { get; }
    }
}
