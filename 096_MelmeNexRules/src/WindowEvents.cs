using System;
using System.Collections.Generic;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;

    /// <summary>
    /// maps window event args type names to their types
    /// </summary>
    public class WindowEvents
    {
        #region Members
        private static Dictionary<String, Type> ms_windowEventTypeMap;
        #endregion
        #region Static Members
        static WindowEvents()
        {
            // Keys must match the strings returned by WindowEventArgsName; types missing from this
            // map, such as GridEventArgs, resolve to null.
            ms_windowEventTypeMap = new Dictionary<string, Type>()
            {
                {"FocusWindowEventArgs", typeof(FocusWindowEventArgs)},
                {"DestroyWindowEventArgs", typeof(DestroyWindowEventArgs)},
                {"CreateWindowEventArgs", typeof(CreateWindowEventArgs)},
                {"MoveWindowEventArgs", typeof(MoveWindowEventArgs)},
                {"UsageEventArgs", typeof(UsageEventArgs)},
                {"ValueChangedEventArgs", typeof(ValueChangedEventArgs)},
                {"WindowSignalEventArgs", typeof(WindowSignalEventArgs)},
                {"UIElementInvokedEventArgs", typeof(UIElementInvokedEventArgs)}
            };
        }

        /// <summary>
        /// converts a typename to the type
        /// </summary>
        /// <param name="typeName">a string which should match the typename in full</param>
        /// <returns>the Type object</returns>
        private static Type Name2Type(string typeName)
        {
            // Empty or null names throw, while unknown names return null.
            if (string.IsNullOrEmpty(typeName)) { throw new ArgumentException(); }
            Type valueType = null;
            if (ms_windowEventTypeMap.ContainsKey(typeName))
            {
                valueType = ms_windowEventTypeMap[typeName];
            }
            return valueType;
        }
        #endregion
        #region Constructors
        /// <summary>
        /// standard constructor
        /// </summary>
        public WindowEvents()
        {
        }
        #endregion
    }
}
