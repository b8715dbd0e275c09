using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Sage.Zenvato.DorveNix
{
    /// <summary>
    /// The Windows calls this program makes (profile files, UNC paths). Profile files are read by the
    /// framework's Win32 (086); PathIsUNC follows the shell's rule in managed code; WNetGetUniversalName
    /// calls mpr.dll, and where that library is absent (Mono off Windows) answers as the call does when
    /// no network provider is present.
    /// </summary>
    internal static class Win32
    {
        private const uint ERROR_NO_NETWORK = 1222;

        [DllImport("mpr.dll", CharSet = CharSet.Auto, EntryPoint = "WNetGetUniversalName")]
        private static extern uint NativeWNetGetUniversalName(string lpLocalPath, uint dwInfoLevel, IntPtr lpBuffer, ref uint lpBufferSize);

        public static int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string fileName)
        {
            return Sage.DALRONO.RALNONO.Framework.Common.Win32.GetPrivateProfileString(section, key, defaultValue, returnedString, size, fileName);
        }

        /// <summary>True for \\server\share paths and \\?\UNC\ paths, false for other \\?\ paths.</summary>
        public static bool PathIsUNC(string path)
        {
            if (string.IsNullOrEmpty(path) || !path.StartsWith(@"\\"))
                return false;
            return !path.StartsWith(@"\\?\") || path.StartsWith(@"\\?\UNC\", StringComparison.OrdinalIgnoreCase);
        }

        public static uint WNetGetUniversalName(string lpLocalPath, uint dwInfoLevel, IntPtr lpBuffer, ref uint lpBufferSize)
        {
            try
            {
                return NativeWNetGetUniversalName(lpLocalPath, dwInfoLevel, lpBuffer, ref lpBufferSize);
            }
            catch (DllNotFoundException)
            {
                return ERROR_NO_NETWORK;
            }
        }
    }
}
