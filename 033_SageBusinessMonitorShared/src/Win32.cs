using System;
using System.Runtime.InteropServices;

namespace Sage.BusinessMonitor.Shared
{
    /// <summary>
    /// The Windows calls UNCHelper makes: PathIsUNC (shlwapi) and WNetGetUniversalName (mpr).
    /// </summary>
    internal static class Win32
    {
        private const uint ERROR_NO_NETWORK = 1222;

        [DllImport("shlwapi.dll", EntryPoint = "PathIsUNCW", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool NativePathIsUNC(string pszPath);

        [DllImport("mpr.dll", EntryPoint = "WNetGetUniversalNameA", CharSet = CharSet.Ansi)]
        private static extern uint NativeWNetGetUniversalName(string lpLocalPath, uint dwInfoLevel, IntPtr lpBuffer, ref uint lpBufferSize);

        /// <summary>
        /// True for "\\server\share..." paths and "\\?\UNC\..." paths, as shlwapi answers.
        /// Where shlwapi is absent (Mono off Windows) the same rule is applied here.
        /// </summary>
        public static bool PathIsUNC(string path)
        {
            try
            {
                return NativePathIsUNC(path);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                if (string.IsNullOrEmpty(path))
                    return false;
                if (path.StartsWith(@"\\?\", StringComparison.Ordinal))
                    return path.StartsWith(@"\\?\UNC\", StringComparison.OrdinalIgnoreCase);
                return path.StartsWith(@"\\", StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Fills lpBuffer with a UNIVERSAL_NAME_INFO (ANSI, as the struct is declared) for a path on a
        /// mapped network drive. Where mpr is absent (Mono off Windows) there is no Windows network to
        /// ask: ERROR_NO_NETWORK.
        /// </summary>
        public static uint WNetGetUniversalName(string lpLocalPath, uint dwInfoLevel, IntPtr lpBuffer, ref uint lpBufferSize)
        {
            try
            {
                return NativeWNetGetUniversalName(lpLocalPath, dwInfoLevel, lpBuffer, ref lpBufferSize);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return ERROR_NO_NETWORK;
            }
        }
    }
}
