namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Implements the ActivateWindow event args handler
    /// </summary>
    public delegate void ActivateWindowHandler(object sender, ActivateWindowEventArgs e);
}
