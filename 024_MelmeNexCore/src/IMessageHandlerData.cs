namespace MelmeNex.Core
{

    /// <summary>
    /// Interface to enable message history and message handler plumbing to be identical.
    /// </summary>
    public interface IMessageHandlerData
    {
        /// <summary>
        /// Shares its key fields with the history record, though the user property is spelled
        /// UserID here and UserId there.
        /// </summary>
        int RecordNumber { get; set; }
        System.DateTime Timestamp { get; set; }

        System.Guid MessageID { get; set; }
        string ContextID { get; set; }
        string UserID { get; set; }
    }
}
