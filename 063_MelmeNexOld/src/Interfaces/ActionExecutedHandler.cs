namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Handler delegate
    /// </summary>
    public delegate void ActionExecutedHandler(object sender, ActionExecutedEventArgs args);
}
