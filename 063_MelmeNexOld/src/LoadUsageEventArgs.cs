/*
 * Event data that names a rule by its GUID and carries a message and a stack trace.
 */
using System;

namespace MelmeNex.Old
{ 
    public class LoadUsageEventArgs : EventArgs
    {
        public Guid RuleGuid { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
    }
}
