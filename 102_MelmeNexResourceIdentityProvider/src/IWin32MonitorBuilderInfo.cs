/*
 * Adds the native window handle to monitor builder data for Win32 windows.
 */
using System;

namespace MelmeNex.ResourceIdentityProvider
{
    public interface IWin32MonitorBuilderInfo : IMonitorBuilderInfo
    {
        IntPtr Hwnd { get; }
    }
}
