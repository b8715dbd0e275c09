using MelmeNex.Old;
using System;
using System.Collections.Generic;

//
// Historical information:
//
// This class was intended to serialize and de-serialize the APP_UsageRecord table.  At the time
// there could be only one host application at a time and the ruleengine would always be the
// sole publisher and consumer of the records so the APP_UsageRecord table could be re-used to
// store "rule milestone" events.
//

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Contains window events
    /// </summary>
    public class WindowEvents
    {
        // Since we serialize window events, it is important that none of these
        // names are ever changed or any persisted UsageRecords will not be able
        // to be read.
        private static Dictionary<string, Type> ms_windowEventTypeMap =
            new Dictionary<string, Type> {
                {"FocusWindowEventArgs",            typeof(FocusWindowEventArgs)},
                {"DestroyWindowEventArgs",          typeof(DestroyWindowEventArgs)},
                {"CreateWindowEventArgs",           typeof(CreateWindowEventArgs)},
                {"ActivateWindowEventArgs",         typeof(ActivateWindowEventArgs)},
                {"MoveWindowEventArgs",             typeof(MoveWindowEventArgs)},
                {"UsageEventArgs",                  typeof(UsageEventArgs)},
                {"ValueChangedEventArgs",           typeof(ValueChangedEventArgs)},
                {"WindowSignalEventArgs",           typeof(WindowSignalEventArgs)},
                {"UIElementInvokedEventArgs",       typeof(UIElementInvokedEventArgs)}
                
            };

        /// <summary>
        /// This maps a persisted event name back to its args type. An unknown name returns null
        /// instead of throwing, so callers must check for null.
        /// </summary>
        private static Type Name2Type(string typeName)
        {
            // A null or empty name is treated as a caller error and throws, unlike an unknown
            // name.
            if (string.IsNullOrEmpty(typeName))
            {
                throw new ArgumentException();
            }

            Type t = null;
            // The map is static and never written after initialization, so reading it from several
            // threads needs no lock.
            if (ms_windowEventTypeMap.ContainsKey(typeName))
            {
                t = ms_windowEventTypeMap[typeName];
            }
            return t;
        }
    }

}
