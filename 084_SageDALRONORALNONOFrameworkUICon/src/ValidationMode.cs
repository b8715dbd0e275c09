using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Values are single bits so they combine with bitwise OR; None is zero, meaning no feedback on
    /// failed validation.
    /// </summary>
    [Flags]
    public enum ValidationMode
    {
        None=0,
        Flash = 0x1,
        Beep = 0x2,
        Restore = 0x4
    }
}
