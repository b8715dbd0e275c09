using System;
using System.Collections.Generic;
using System.Drawing;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Event args for invoking an action service
    /// </summary>
    public class InvokeActionServiceEventArgs : EventArgs
    {
        /// <summary>
        /// The action service
        /// </summary>
        public ActionServiceStruct ActionService { get; set; }

        /// <summary>
        /// The top-level window identification
        /// </summary>
        public ITopLevelWindowIdentification TopLevelWindowIdentification { get; set; }
    }

    /// <summary>
    /// Window focus event args
    /// </summary>
    public class FocusWindowEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// The text
        /// </summary>
        public string Text { get; set; }
    }

    /// <summary>
    /// Window destroy event args
    /// </summary>
    public class DestroyWindowEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// The window identifier
        /// </summary>
        public string WindowIdentifier { get; set; }
    }

    /// <summary>
    /// Window create event args
    /// </summary>
    public class CreateWindowEventArgs : BaseWindowEventArgs
    {
    }

    /// <summary>
    /// Window activate event args
    /// </summary>
    public class ActivateWindowEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// The window position
        /// </summary>
        public WindowPosition Position { get; set; }

        /// <summary>
        /// Whether the window is activating
        /// </summary>
        public bool Activating { get; set; }
    }

    /// <summary>
    /// Window move event args
    /// </summary>
    public class MoveWindowEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// The window coordinates
        /// </summary>
        public Rectangle Coordinates { get; set; }
    }

    /// <summary>
    /// Window usage event args
    /// </summary>
    public class UsageEventArgs : BaseWindowEventArgs
    {
    }

    /// <summary>
    /// Value changed event args
    /// </summary>
    public class ValueChangedEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// The value before the change
        /// </summary>
        public object PreValue { get; set; }
    }

    /// <summary>
    /// Grid event args
    /// </summary>
    public class GridEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// The column headings
        /// </summary>
        public string[] columnHeadings;

        /// <summary>
        /// The grid rows
        /// </summary>
        public List<object[]> data = new List<object[]>(2);

        /// <summary>
        /// The current row
        /// </summary>
        public string currentRow = string.Empty;

        /// <summary>
        /// The current column
        /// </summary>
        public string currentColumn = string.Empty;
    }

    /// <summary>
    /// Grid cell value changed event args
    /// </summary>
    public class CellValueChangedEventArgs : GridEventArgs
    {
    }

    /// <summary>
    /// UI element invoked event args
    /// </summary>
    public class UIElementInvokedEventArgs : BaseWindowEventArgs
    {
    }

    /// <summary>
    /// Window signal event args
    /// </summary>
    public class WindowSignalEventArgs : BaseWindowEventArgs
    {
        /// <summary>
        /// The signal id
        /// </summary>
        public string SignalID { get; set; }

        /// <summary>
        /// The signal payload
        /// </summary>
        public object Payload { get; set; }
    }
}
