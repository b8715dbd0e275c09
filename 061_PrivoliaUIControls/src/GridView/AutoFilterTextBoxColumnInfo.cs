namespace Privolia.UI.Controls.GridView
{    
    /// <summary>
    /// Column attributes for a column that renders an AutoFilterGridColumn -> for a column that is editable as a text box
    /// </summary>
    public class AutoFilterTextBoxColumnInfo : TextGridColumnInfo
    {
        /// <summary>
        /// Constructor.  Sets the appropriate column type 
        /// </summary>
        public AutoFilterTextBoxColumnInfo()
        {
            // The column type is fixed here; filtering and automatic sorting both start false
            // until set.
            GridColumnType = ColumnType.AutoFilterTextBoxColumn;
        }
        /// <summary>
        /// FilteringEnabled
        /// </summary>
        public bool FilteringEnabled
        {
            get
            {
                return m_filteringEnabled;
            }
            set
            {
                m_filteringEnabled = value;
            }
        }
        /// <summary>
        /// Left at the bool default of false, so a new column neither filters nor sorts
        /// automatically.
        /// </summary>
        private bool m_filteringEnabled;
        /// <summary>
        /// AutomaticSortingEnabled
        /// </summary>
        public bool AutomaticSortingEnabled
        {
            get
            {
                return m_automaticSortingEnabled;
            }
            set
            {
                m_automaticSortingEnabled = value;
            }
        }
        private bool m_automaticSortingEnabled;
    }
}
