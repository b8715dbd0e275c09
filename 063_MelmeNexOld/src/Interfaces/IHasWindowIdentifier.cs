namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// This marker interface is used on all messages that only require a window and are not routable
    /// based on some other ID.
    /// </summary>
    public interface IHasWindowIdentifier
    {
        /// <summary>
        /// Window identifier
        /// </summary>
        WindowIdentifier WndID { get; set; }
    }
}
