using System;
using System.Runtime.InteropServices;

namespace Sage.CloudID.OAuthClient
{
    /// <summary>
    /// Thin wrappers over the WinINet InternetSetOption call, used to control cookie handling for
    /// the process during online sign-in.
    /// </summary>
    public static class NativeMethods
    {
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool InternetSetOption(IntPtr hInternet,
        int dwOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary> 
        /// Suppress persistence of cookies to file or registry. 
        /// </summary> 
        private const int INTERNET_SUPPRESS_COOKIE_PERSIST = 3;

        /// <summary> 
        /// Ends the current browser session. 
        /// </summary> 
        private const int INTERNET_OPTION_END_BROWSER_SESSION = 42;

        /// <summary> 
        /// Suppress use of cookies for the current process. 
        /// Input: datatype DWORD 
        /// </summary> 
        private const int INTERNET_OPTION_SUPPRESS_BEHAVIOR = 81;

        /// <summary>
        /// Asks WinINet not to persist cookies to disk for this process; the option value must be
        /// passed by pointer, so it is copied into unmanaged memory first.
        /// </summary>
        public static void SuppressCookiePersistence()
        {
            IntPtr optionPointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(int)));
            Marshal.StructureToPtr(INTERNET_SUPPRESS_COOKIE_PERSIST, optionPointer, true);

            // The buffer length of 4 matches the size of the int written above; the return value
            // and last error are not checked here.
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_SUPPRESS_BEHAVIOR, optionPointer, 4);
            Marshal.FreeCoTaskMem(optionPointer);
        }

        /// <summary>
        /// Ends the current WinINet browser session so session cookies are discarded; this option
        /// takes no buffer, hence the null pointer and zero length.
        /// </summary>
        public static void EndBrowserSession()
        {
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_END_BROWSER_SESSION, IntPtr.Zero, 0);
        }
    }
}
