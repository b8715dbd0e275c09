namespace Privolia.UI.Controls.GridView
{    
    /// <summary>
    /// Column attributes for a column that renders a text box
    /// </summary>
    public class TextBoxGridColumnInfo : TextGridColumnInfo
    {
        /// <summary>
        /// Constructor.  Sets the appropriate column type 
        /// </summary>
        public TextBoxGridColumnInfo()
        {
            // The column type is fixed here; both paddings start at 1 until a caller sets them.
            GridColumnType = ColumnType.TextBoxColumn;
        }

        /// <summary>
        /// Padding in the X axis of the grid cell. This will take effect when the grid cell is focused and the associated text box is being displayed.
        ///
        /// </summary>
        public int TextBoxPaddingOnX
        {
            // The property names follow X and Y while the fields follow width and height; they map
            // across as shown here.
            get { return m_widthPadding; }
            set { m_widthPadding = value; }
        }

        /// <summary>
        /// Padding by Y of the grid cell.
        ///
        /// </summary>
        public int TextBoxPaddingOnY
        {
            get { return m_heightPadding; }
            set { m_heightPadding = value; }
        }

        private int m_widthPadding = 1;
        private int m_heightPadding = 1;
    }
}
