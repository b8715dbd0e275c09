/*
 * Turns window handles into IWindowIdent values; the identification generator is typed as a plain
 * object and can be set and read back.
 */
using System;

namespace MelmeNex.WindowMonitor.Types
{
    public interface IWindowIdentificationProviderFactory
    {
        IWindowIdent IdentifyWindowWithFocus(IntPtr hwnd);
        IWindowIdent IdentifyWindow(IntPtr hwnd);

        void SetWinIdGenerator(object identificationGenerator);
        object GetIdentificationGenerator();
    }
}
