namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The grid cell value changed event handler
    /// </summary>
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}
