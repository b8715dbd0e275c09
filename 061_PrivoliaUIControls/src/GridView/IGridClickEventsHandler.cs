namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This implements events to the row
    /// </summary>
    public interface IGridClickEventsHandler
    {
        /// <summary>
        /// row is a grid row index.
        /// </summary>
        void DoubleClickEventHandler(int row);
        void ClickEventHandler(int row);
    }
}
