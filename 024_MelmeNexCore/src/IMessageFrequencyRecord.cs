namespace MelmeNex.Core
{
    /// <summary>
    /// This interface is for pushing a data-driven model of rule execution
    /// unopinionated to the data storage.
    /// </summary>
    /// <remarks>
    /// Can be implemented to a datatable, a custom service, a database service, etc.
    /// </remarks>
    public interface IMessageFrequencyRecord
    {
        /// <summary>
        /// The id for the context (or tenant) in which this occurred
        /// </summary>
        string ContextID { get; set; }

        /// <summary>
        /// user id for whom the message was shown
        /// </summary>
        string UserID { get; set; }

        /// <summary>
        /// Category for with which this message is associated
        /// </summary>
        string Category { get; set; }

        /// <summary>
        /// Frequency percentage value
        /// </summary>
        double FrequencyPercentage { get; set; }

        /// <summary>
        /// True if messages of this category are currently blocked
        /// </summary>
        bool IsBlocked { get; set; }

        /// <summary>
        /// the last time it was actually USED.
        /// <remarks>
        /// Used for automatically unblocking categories of messages
        /// that have been blocked for too long of a time.
        /// </remarks>
        /// </summary>
        System.Nullable<System.DateTime> Timestamp { get; set; }
    }

}
