using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// IUnknownWindow
    /// </summary>
    public interface IUnknownWindow
    {
        /// <summary>
        /// Get the IUnknown_GetWindow object to see whether a top-level window implements it
        /// </summary>
        /// <param name="handle">the HWND</param>
        /// <param name="className">the Window's class name</param>
        IntPtr GetIUnknown_WindowAccessObject(IntPtr handle, string className);
    }
}
