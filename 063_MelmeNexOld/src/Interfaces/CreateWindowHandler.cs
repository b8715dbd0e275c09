namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The Create Window event handler
    /// </summary>
    public delegate void CreateWindowHandler(object sender, CreateWindowEventArgs e);
}
