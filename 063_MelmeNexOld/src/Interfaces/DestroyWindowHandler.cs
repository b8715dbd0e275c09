namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The destroy window event handler
    /// </summary>
    public delegate void DestroyWindowHandler(object sender, DestroyWindowEventArgs e);
}
