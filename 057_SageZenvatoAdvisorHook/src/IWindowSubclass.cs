/*
 * Exposes a window's handle, class name, identifier and subtype, child flag, and a settable
 * top-level window link.
 */
using System;

namespace Sage.Zenvato.Advisor.Hook
{
    internal interface IWindowSubclass
    {
        String WindowIdentifier { get; }

        String WindowIdentifierSubtype { get; }

        IntPtr WindowHandle { get; }

        String ClassName { get; }

        IWindowSubclass TopLevelWindow { get; set; }

        Boolean IsChildWindow { get; }
    }
}
