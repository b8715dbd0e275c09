using System;
using System.Runtime.InteropServices;

namespace MelmeNex.Old.PublicInterfaces
{
    /// <summary>
    /// The hosting (non-.NET) application implements the COMWindowEventConnector sink and
    /// provides it to the managed library using the Initialize call.  This interface defines
    /// the IDispatch-aware method that the unmanaged code can call in order to communicate
    /// with the hosting process.  
    /// </summary>
    [Guid(WindowEventConnectorComConstants.ICOMWindowEventConnector_Guid)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICOMWindowEventConnector
    {
        /// <summary>
        /// The hosting process implements a COM event sink for the ICOMWindowEventConnector_Events
        /// interface that has the same methods as the client side, both being IDispatch names.  The
        /// managed assembly then connects to this instance to each the callbacks of interest.  The
        /// connection is bi-directional with the managed code being the current sink.
        /// </summary>
        /// <remarks>Only valid for unmanaged (non-.NET) host applications hosting the engine</remarks>
        /// <param name="signalName">The NamedSignal being thrown</param>
        /// <param name="arg">The associated value for this signal</param>
        void throwNamedEvent(string signalName, object arg);
    }

    /// <summary>
    /// The events the managed library raises towards the unmanaged host.
    /// </summary>
    [ComVisible(true)]
    [Guid(WindowEventConnectorComConstants.ICOMWindowEventConnector_Events_Guid)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOMWindowEventConnector_Events
    {
        /// <summary>
        /// Asks the host for data
        /// </summary>
        void NeedData();
    }

    /// <summary>
    /// Types used by the IWindowEventConnector interface.
    /// </summary>
    public struct IWindowEventConnectorTypes
    {
        #region delegates

        /// <summary>
        /// The signal to throw in case the current agent signals the host application
        /// </summary>
        public delegate void HostWindowEventHandler(IWindowEventConnector sender, string signalName, object arg);

        #endregion
    }

    /// <summary>
    /// The IWindowEventConnector defines the methods that the host provides to the calling
    /// (i.e. the managed library) in order to communicate with the host window.
    /// </summary>
    public interface IWindowEventConnector
    {
        #region events

        /// <summary>
        /// This event is fired whenever a signal is sent to the host application.
        /// </summary>
        event IWindowEventConnectorTypes.HostWindowEventHandler ReceiveHostWindowEvent;

        #endregion
    }

    /// <summary>
    /// Delegates for the ICOMWindowEventConnector events.
    /// </summary>
    public struct ICOMWindowEvents
    {
        #region delegates

        /// <summary>
        /// This defines delegate for calling back the unmanaged thread for synthesized events
        /// </summary>
        [ComVisible(true)]
        public delegate void NeedDataDelegate();

        #endregion
    }

    /// <summary>
    /// Constants for the WindowEventConnector class
    /// </summary>
    public struct WindowEventConnectorComConstants
    {
        //
        // This assembly's guid (not the COM object -- the event-firing object
        //
        /// <summary>
        /// The COM Guid
        /// </summary>
        public const string COM_Guid = "180E86A1-1A27-4F42-90DF-275EF450279C";

        // ProgID
        /// <summary>
        /// The COM Prog Id
        /// </summary>
        public const string COM_ProgId = "MelmeNex.Old.Interfaces.WindowEventConnector";

        //
        // This interface's guid
        //
        /// <summary>
        /// The COM events Guid
        /// </summary>
        public const string COM_Events_Guid = "3E79CFB8-5DB8-4DF5-82CF-E7C79E0EE014";

        //
        // the unmanaged source object interface's guid (ICOMAdvisorEngineHostListener)
        //
        /// <summary>
        /// The event guid
        /// </summary>
        public const string ICOMWindowEventConnector_Events_Guid = "28EA390A-7D07-40D1-B907-285D33614F72";


        //
        // the managed caller (eye-command):
        //
        /// <summary>
        /// The window event connector Guid
        /// </summary>
        public const string ICOMWindowEventConnector_Guid = "235ED4DB-8260-4822-8522-E2C9AFCAD1DB";
    };
}
