namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Implements the TopWindow Menu event args handler
    /// </summary>
    public delegate void UIElementInvokedHandler(object sender, UIElementInvokedEventArgs e);
}
