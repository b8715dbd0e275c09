using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Sage.Zenvato.Common.Win32
{
    /// <summary>
    /// This class provides information about the running Windows version
    /// </summary>
    public class WindowsVersion
    {
        /// <summary>
        /// Indicates whether the OS version is Vista or later
        /// </summary>
        public static bool IsVistaOrLater
        {
            get
            {
                // Version 6 and above on the NT platform covers Vista and every later release.
                return Environment.OSVersion.Platform == System.PlatformID.Win32NT &&
                    Environment.OSVersion.Version.Major >= 6;
            }
        }
    }

    /// <summary>
    /// This class provides the location of the Windows directory
    /// </summary>
    public static class WindowsPath
    {
        /// <summary>
        /// Returns the system windows directory.
        /// Example: "C:\\Windows\\"
        /// </summary>
        public static string WindowsDirectory
        {
            get
            {
                StringBuilder windowsDirectoryBuilder = new StringBuilder(255);
                // The return value is the path length without the null, or zero on failure, which
                // makes this return an empty string.
                int realLength = (int)GetWindowsDirectory(windowsDirectoryBuilder, 255);

                // If the path needs more than 255 characters the API returns the required size
                // instead, and ToString would then throw.
                return windowsDirectoryBuilder.ToString(0, realLength);
            }
        }

        /// <summary>
        /// Declaration of the Win32 API: UINT WINAPI GetWindowsDirectory(LPTSTR lpBuffer, UINT uSize);
        /// </summary>
        /// <param name="lpBuffer">A pointer to a buffer that receives the null-terminated string that specifies the path of the Windows directory.</param>
        /// <param name="uSize">The maximum size of the buffer pointed to by the lpBuffer parameter, in TCHARs.</param>
        /// <returns>If the function succeeds, the return value is the length, in TCHARs, of the string copied to the buffer, not including the terminating null character.</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint GetWindowsDirectory(StringBuilder lpBuffer,
           uint uSize);

    }
}
