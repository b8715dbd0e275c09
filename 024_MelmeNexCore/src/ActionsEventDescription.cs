using System;

namespace MelmeNex.Core
{
    /// <summary>
    /// This is a top level base class, the event handlers will use this class to pass the 
    /// proper arguments to ActionManager.HandleBoardcastEvent.
    /// </summary>
    public class ActionsEventDescription
    {
        public Type ExpressionType { set; get; }
    }

    /// <summary>
    /// Carries the identifiers of the window that raised the event, together with its monitor and
    /// callbacks, for the actions being launched.
    /// </summary>
    public class WindowActionEventDescription : ActionsEventDescription
    {
        public string WindowId { set; get; }

        public string TopWindowId { set; get; }

        public bool IsTopwindow { set; get; }

        public MelmeNex.Core.MsgMonitorTypes.IMsgMonitorToEngine WinMsgMonitor { get; set; }

        public WindowEventCallbacks AvailWindowEvents { get; set; }
    }
}
