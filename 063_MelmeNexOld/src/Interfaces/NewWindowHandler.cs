namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The NewWindow event fired when a new top-level window has been created.
    /// </summary>
    public delegate void NewWindowHandler(object sender, NewWindowEventArgs e);
}
