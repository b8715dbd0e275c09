using System;

//
// This class is there to enable a shadow map from the processID to the WindowHandle, which
// suppots the IDispatch form of the IMessageListener interface
//
namespace MelmeNex.Old.Engine
{
    /// <summary>
    /// The WindowIdentification class simply stores the window hande and identifier in one place
    /// </summary>
    public class WindowIdentification
    {
        /// <summary>
        /// The window identifier
        /// </summary>
        public string WindowIdentifier { get; private set; }

        /// <summary>
        /// The window handle
        /// </summary>
        public IntPtr WindowHandle { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowIdentification(string windowIdentifier, IntPtr windowHandle)
        {
            // Both values are read-only after construction, so the handle and id pairing cannot
            // drift apart.
            WindowIdentifier = windowIdentifier;
            WindowHandle = windowHandle;
        }
    }
}
