/*
 * Exposes one native function from PAWMFC.dll that reports whether a named server needs proxy
 * authentication.
 */
using System.Runtime.InteropServices;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    public partial class InternetConnection
    {
        /// <summary>
        /// ExactSpelling makes the runtime bind to this export name as written, and I1 reads the
        /// native result as a one-byte bool.
        /// </summary>
        [DllImport("PAWMFC.dll", EntryPoint = "?IsProxyAuthenticationRequired@@YG_NPBD@Z", ExactSpelling = true, CharSet=CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsProxyAuthenticationRequired([MarshalAs(UnmanagedType.LPStr)]string serverName);
    }
}
