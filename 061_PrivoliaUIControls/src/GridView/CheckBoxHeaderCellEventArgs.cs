namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// CheckBoxHeader Click event handler method delegate
    /// </summary>
    /// <param name="e">CheckBoxHeaderCellEventArgs</param>
    public delegate void CheckBoxClickedHandler(CheckBoxHeaderCellEventArgs e);
}
