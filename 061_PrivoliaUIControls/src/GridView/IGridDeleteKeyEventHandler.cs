namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This implements events to the row
    /// </summary>
    public interface IGridDeleteKeyEventHandler
    {
        // Return true to stop the default key handler from processing the delete key press
        bool DeleteKeyPressed(object row); 
    }
}
