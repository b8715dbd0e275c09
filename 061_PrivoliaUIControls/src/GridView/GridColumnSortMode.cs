namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// The member order gives the implicit values 0 to 2. Insert nothing in the middle.
    /// </summary>
    public enum GridColumnSortMode
    {
        /// <summary>
        /// Specifies that sorting is not allowed via the user interface (UI).
        /// The column can still be sorted programmatically.
        /// </summary>
        NotSortable,

        /// <summary>
        /// Specifies that the column will be automatically sorted when the user
        /// clicks the column header cell.
        /// </summary>
        Automatic,

        /// <summary>
        /// Specifies that the column will be sorted when the user clicks the column 
        /// header cell and that a glyph (a special sorting indicator) will be displayed. 
        /// Use this mode to sort disconnected data when you want to allow a column sort.
        /// </summary>
        Programmatic
    }
}
