using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.UI.Pendo
{
    /// <summary>Hands the usage-tracking module and feature names to the native side.</summary>
    internal static class PendoHelper
    {
        /// <summary>
        /// The name as a zero-terminated ANSI string in the HGlobal heap; the native caller owns it
        /// and frees it.
        /// </summary>
        internal static unsafe sbyte* ConverterToUnmamgedString(string value)
        {
            return (sbyte*)Marshal.StringToHGlobalAnsi(value).ToPointer();
        }
    }
}
