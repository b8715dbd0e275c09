namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Event handler method delegate
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">GridValidEventArgs</param>
    public delegate void GridValidEventHandler(object sender, GridValidEventArgs e);
}
