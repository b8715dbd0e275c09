namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Implements the value changed event args handler
    /// </summary>
    public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);
}
