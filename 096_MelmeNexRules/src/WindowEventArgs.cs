using System;
using System.Collections.Generic;
using System.Drawing;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;

    /// <summary>
    /// Base type for rule events.
    /// </summary>
    public class BaseRuleEventArg : System.EventArgs
    {
        /// <summary>
        /// Assignable only inside this assembly.
        /// </summary>
        public Type eventType { get; internal set; }
    }

    /// <summary>
    /// base event args type for window events and rules
    /// </summary>
    public class BaseWindowEventArgs : BaseRuleEventArg
    {
        /// <summary>
        /// Monitor-related members are set only inside this assembly, while CurrentValue may be set
        /// by any caller.
        /// </summary>
        public MelmeNex.Core.MsgMonitorTypes.IWindowIdKeyDescription WindowIdKey
        {
            get;
            internal set;
        }

        public WindowEventCallbacks EventCallbacks
        {
            get;
            internal set;
        }

        public MelmeNex.Core.MsgMonitorTypes.IMsgMonitorToEngine WinMsgMonitor
        {
            get;
            internal set;
        }

        public object CurrentValue
        {
            get;
            set;
        }
    }

    /// <summary>
    /// event args that relate to window focus events
    /// </summary>
    public class FocusWindowEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// the window's title text
        /// </summary>
        public string Text { get; set; }
    }

    /// <summary>
    /// event args that relate to destroying a window
    /// </summary>
    public class DestroyWindowEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// the window handle identifier
        /// </summary>
        public string WindowIdentifier { get; set; }
    }

    /// <summary>
    /// the event triggered when a window is created
    /// </summary>
    public class CreateWindowEventArgs : BaseWindowEventArgs
    { }

    /// <summary>
    /// event args that relate to moving a window
    /// </summary>
    public class MoveWindowEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// the current coordinates of the window
        /// </summary>
        public Rectangle Coordinates { get; set; }
    }

    /// <summary>
    /// triggered when a function that counts as usage is triggered
    /// </summary>
    public class UsageEventArgs : BaseWindowEventArgs
    { }

    /// <summary>
    /// args when the control's value changes
    /// </summary>
    public class ValueChangedEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// the value before it changed
        /// </summary>
        public object PreValue { get; set; }

        /// <summary>
        /// the current index of the value. useful for combo boxes
        /// </summary>
        public object CurrentIndex { get; set; }

        /// <summary>
        /// the previous index. this is needed to get the old item from combo boxes.
        /// </summary>
        public object PreIndex { get; set; }

        /// <summary>
        /// the default item for the combo box
        /// </summary>
        public object SAMOneDefault { get; set; }
    }

    /// <summary>
    /// provides rows and column information
    /// </summary>
    public class GridEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// the column headings
        /// </summary>
        public string[] columnHeadings;

        /// <summary>
        /// the row results
        /// </summary>
        public List<object[]> data = new List<object[]>(2);

        /// <summary>
        /// the current row
        /// </summary>
        public string currentRow = String.Empty;

        /// <summary>
        /// the current column
        /// </summary>
        public string currentColumn = String.Empty;
    }

    /// <summary>
    /// used when a cell value changes in the grid
    /// </summary>
    public class CellValueChangedEventArgs : GridEventArgs
    {
    }

    /// <summary>
    /// Carries no data beyond the base window event fields.
    /// </summary>
    public class UIElementInvokedEventArgs : BaseWindowEventArgs
    {
    }

    // Custom event triggered by WindowSignal API
    public class WindowSignalEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// Both signal fields are public and settable, so the sender decides their content.
        /// </summary>
        public string SignalID { get; set; }
        public object Payload { get; set; }
    }
}
