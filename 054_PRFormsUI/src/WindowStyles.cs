using System;

namespace PRForms
{
    /// <summary>
    /// Win32 window style bits (WS_*) that the PRForms dialogs put into CreateParams.Style.
    /// </summary>
    [Flags]
    public enum WindowStyles : uint
    {
        WS_CAPTION = 0x00C00000,
        WS_POPUP = 0x80000000
    }
}
