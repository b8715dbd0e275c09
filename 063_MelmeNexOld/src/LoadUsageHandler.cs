namespace MelmeNex.Old
{
    /// <summary>
    /// Load Usage event args handler delegate type.
    /// </summary>
    public delegate void LoadUsageHandler(LoadUsageEventArgs loadUsageEventArgs);
}
