namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Implements the UsageEventArgs handler
    /// </summary>
    public delegate void UsageEventHandler(object sender, UsageEventArgs e);
}
