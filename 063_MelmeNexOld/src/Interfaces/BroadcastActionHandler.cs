namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Handler for a broadcast action
    /// </summary>
    public delegate void BroadcastActionHandler(object sender);
}
