using System.Collections.Generic;

namespace MelmeNex.Core
{
    /// <summary>
    /// A simple dictionary class for passing event parameter
    /// between objects and systems. This class only supports
    /// key/object pairs - The key should be a string. The value
    /// should be an object.
    /// </summary>
    public class GeneralEventArgs : Dictionary<string, object>
    {
        /// <summary>
        /// Well-known keys for the dictionary entries. Senders and receivers must use the same
        /// constant strings, because lookups are case-sensitive.
        /// </summary>
        public const string EventArg_OldValue =  "OldValue";
        public const string EventArg_CurrentValue = "CurrentValue";
        public const string EventArg_OldIndex = "OldIndex";
        public const string EventArg_CurrentIndex = "CurrentIndex";
        public const string EventArg_SAMOneDefault = "SAMOneDefault";
        public const string EventArg_IsWindowActivatedFlag = "IsActivated";
        public const string EventArg_WindowCoordinates = "WindowCoordinates";
        public const string EventArg_Payload = "Payload";
        public const string EventArg_WindowSignalType = "WindowSignalType";
        public const string EventArg_WindowEventsType = "WindowEventsType";


        /// <summary>
        /// initialCapacity only presizes the dictionary. It does not limit the entry count.
        /// </summary>
        public GeneralEventArgs(int initialCapacity) : base(initialCapacity)
        {
            
        }
    }
}
