using System;

namespace MelmeNex.Old
{
    /// <summary>
    /// Event args for a triggered element
    /// </summary>
    public class TriggeredEventArgs : EventArgs
    {
        /// <summary>
        /// The element identifier
        /// </summary>
        public string ElementId { get; set; }

        /// <summary>
        /// The window identifier
        /// </summary>
        public string WindowIdentifier { get; set; }
    }
}
