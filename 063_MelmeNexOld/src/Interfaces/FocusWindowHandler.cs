namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the FocusWindow event handler
    /// </summary>
    public delegate void FocusWindowHandler(object sender, FocusWindowEventArgs e);
}
