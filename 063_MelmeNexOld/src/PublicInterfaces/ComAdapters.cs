using System;
using System.Runtime.InteropServices;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.PublicInterfaces
{
    /// <summary>
    /// Marker a host can put in a string argument to ask for a typed value, such as a GUID.
    /// </summary>
    public struct WindowEventCOMInterfaceStrings
    {
        public static string COM_CAST_TAG = "(_CAST=";
        public static string COM_GUID_DATATYPE = "GUID";
    }

    /// <summary>
    /// WindowEventConnectorEventSink is the event source for the NeedData COM event
    /// </summary>
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(ICOMWindowEventConnector_Events))]
    public class WindowEventConnectorEventSink
    {

        public event ICOMWindowEvents.NeedDataDelegate NeedData;

        public WindowEventConnectorEventSink() { }


        /// <summary>
        /// CauseNeedData is an outbound event from the coclass
        /// </summary>
        private void CauseNeedData()
        {
            // The null test and call are not atomic; a handler removed between them on another
            // thread can still be invoked.
            if (NeedData != null)
				NeedData();
        }

        


    }

    /// <summary>
    /// WindowEventConnector - A COM visible connector that forwards named host window events.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MelmeNex.Old.Interfaces.WindowEventConnector")]
    [ComDefaultInterface(typeof(ICOMWindowEventConnector))]
    [Guid("180E86A1-1A27-4F42-90DF-275EF450279C")]
    [ComVisible(true)]
    public class WindowEventConnector : ICOMWindowEventConnector, IWindowEventConnector
    {
        public WindowEventConnector() { }

        #region Public Event
        public event IWindowEventConnectorTypes.HostWindowEventHandler ReceiveHostWindowEvent;
        #endregion Public Event

        #region Virtual Method
        /// <summary>
        /// OnReceiveHostWindowEvent provides a protected virtual method and raises the ReceiveHostWindowEvent event.
        /// </summary>
        /// <param name="signalName">Name of the signal raised by the host.</param>
        /// <param name="arg">Argument passed with the signal.</param>
        protected virtual void OnReceiveHostWindowEvent(String signalName, Object arg)
        {
            if (null != ReceiveHostWindowEvent)
            {
                ReceiveHostWindowEvent(this, signalName, arg);
            }
        }
        #endregion Virtual Method

        /// <summary>
        /// Entry point called by the COM host. A string argument containing the cast tag with GUID
        /// is replaced by the Guid parsed from the text after the first ")".
        /// </summary>
        public void throwNamedEvent(String signalName, Object arg)
        {
            try
            {
                //Handle the GUID case
                if (null != arg &&
                    arg is String)
            {
                String sArg = (String)arg;

                int p1 = sArg.IndexOf(WindowEventCOMInterfaceStrings.COM_CAST_TAG);
                if (p1 > -1)
                {
                    // Finds the first ")" in the whole string; if it appears before the tag, p2 -
                    // p1 + 1 is negative and Substring throws, which the catch swallows.
                    int p2 = sArg.IndexOf(")");
                    if (p2 > -1)
                    {
                        String sCast = sArg.Substring(p1, p2 - p1 + 1);
                        if (sCast.Contains(WindowEventCOMInterfaceStrings.COM_GUID_DATATYPE))
                        {
                            //Extract GUID, convert to object
                            String sGUID = sArg.Substring(p2 + 1).Trim();

                                // Text that does not parse as a GUID throws here, and the event is
                                // not raised.
                                Guid g = new Guid(sGUID);
                                arg = g;
                            }
                        }
                    }
                }
                OnReceiveHostWindowEvent(signalName, arg);

            }
            catch (Exception ex)
            {
                // Every exception, including those thrown by event handlers, is swallowed so
                // nothing propagates back to the COM caller.
                String s = ex.Message;
            }
        }



    }
}
