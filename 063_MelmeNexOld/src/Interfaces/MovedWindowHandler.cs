namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Implements the Moved Window event args handler
    /// </summary>
    public delegate void MovedWindowHandler(object sender, MoveWindowEventArgs e);
}
