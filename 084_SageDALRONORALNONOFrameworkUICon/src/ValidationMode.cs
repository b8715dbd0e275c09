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
        Restore = 0x4,
        OnLeave = 0x8,
        ThroughCodeOnly = 0x10,
        Runtime = 0x20,
        FocusLeave = 0x40,
        KeyPress = 0x80,
        TextChanged = 0x100,
        AllowAnyTextValue = 0x200,
        ValidateOnHasChanges = 0x400,
        PreventOnLeave = 0x800,
        OnFocusLostOrClosing = 0x1000,
        // The member a designer in 078 (a date column of the company grid) sets; its value follows the highest above.
        ValidateNextControlExit = 0x2000,
        // The mode 018's ticket window gives its date pickers: validated when left (a picked date is
        // validated then too).
        OnLeave_OnDateSelected_CheckText = OnLeave,
        // The modes 093's employee window gives its date pickers: validated when left or closed, and
        // when a value is set (its value follows the highest above).
        OnFocusLost = OnFocusLostOrClosing,
        OnSetValueRequest = 0x4000
    }
}
