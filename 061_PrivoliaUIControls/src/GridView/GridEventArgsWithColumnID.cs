namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Grid Event Args with Column ID
    /// </summary>
    public class GridEventArgsWithColumnID : GridEventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GridEventArgsWithColumnID()
        {
        }

        /// <summary>
        /// Column ID
        /// </summary>
        public int ColumnID { get; set; }
    }
}
