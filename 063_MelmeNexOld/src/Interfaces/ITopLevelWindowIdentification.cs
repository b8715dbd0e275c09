using System;
using System.Windows;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Handles the topwindow identification
    /// </summary>
    public interface ITopLevelWindowIdentification : IWindowIdentification
    {
        /// <summary>
        /// Top-level window handle (cf FindWindow)
        /// </summary>
        IntPtr WindowHandle { get; }

        /// <summary>
        /// Request the child to attach to (as opposed to asking for the parent to give it to you)
        /// </summary>
        /// <param name="childWindowId">the ID of the child window or control</param>
        /// <param name="topWindowId">the hosting parent (top-level) window</param>
        /// <param name="callback">the delegate to give it to</param>
        void RequestChildWindowForTracking(string childWindowId, string topWindowId, FieldTrackingRequestCallback callback);

        /// <summary>
        /// Access field value for some reading
        /// </summary>
        /// <param name="childWindowId">the ID of the child window or control</param>
        /// <param name="topWindowId">the hosting parent (top-level) window</param>
        /// <param name="callback">the delegate to give it to</param>
        void RequestChildWindowForRead(string childWindowId, string topWindowId, FieldReadRequestCallback callback);
    }
}
