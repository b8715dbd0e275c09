using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace PelvoVia
{
    /// <summary>
    /// The database engine's distributed-tuning interface (native w3dbav90.dll), the calls LicenseChecker
    /// makes; the same declarations as the private class in 050's PervasiveDTISession, which this assembly
    /// can't reach.
    /// </summary>
    [SuppressUnmanagedCodeSecurity()]
    internal static class PervasiveDTI
    {
        [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 PvStart(UInt32 reserved);

        [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 PvStop(ref UInt32 reserved);

        [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 PvConnectServer(string server, string user, string password, out int connectionHandle);

        [DllImport("w3dbav90.dll", CharSet = CharSet.Ansi)]
        public static extern Int16 PvGetProductsInfo(int connectionHandle, [MarshalAs(UnmanagedType.LPStr)] StringBuilder productInfo, ref UInt32 bufLength);
    }
}
