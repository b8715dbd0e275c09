namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This implements events to the row
    /// </summary>
    public interface IGridEnterKeyEventHandler
    {
        // Return true to stop the default key handler from processing the enter key press
        bool EnterKeyPressed(int row); 
    }
}
