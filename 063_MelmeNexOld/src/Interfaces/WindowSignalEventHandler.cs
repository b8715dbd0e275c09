namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Implements the window signal event args handler
    /// </summary>
    public delegate void WindowSignalEventHandler(object sender, WindowSignalEventArgs e);
}
