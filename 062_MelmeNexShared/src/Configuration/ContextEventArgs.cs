using System;


namespace MelmeNex.Shared.Configuration
{
    /// <summary>
    /// Event args for context changed events
    /// </summary>
    public class ContextEventArgs : EventArgs
    {
        /// <summary>
        /// The new context
        /// </summary>
        public string NewContext
        {
            get;
            set;
        }

        /// <summary>
        /// The context string is stored unchecked, so it may be null or empty.
        /// </summary>
        public ContextEventArgs(string newContext)
        {
            NewContext = newContext;
        }
    }


}
