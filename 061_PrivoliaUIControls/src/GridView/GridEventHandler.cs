namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Event handler method delegate
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">GridEventArgs</param>
    public delegate void GridEventHandler(object sender, GridEventArgs e);
}
