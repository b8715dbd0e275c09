/*
 * Converts a local or mapped-drive path to its UNC form through the WNetGetUniversalName function
 * in mpr.dll. Paths that already start with two backslashes are returned unchanged, and only paths
 * on network drives reach the native call.
 */
namespace Sage.Zenvato.Common.Win32
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains the Win32 UNC utility methods
    /// </summary>
    public static class Win32UNC
    {
        private const int NO_ERROR = 0;
        private const int ERROR_NOT_CONNECTED = 2250;
        private const int ERROR_MORE_DATA = 234;
        private const int UNIVERSAL_NAME_INFO_LEVEL = 0x00000001;

        /// <summary>
        /// Buffer layout for the universal-name info level: a single string pointer, marshalled
        /// back into a managed string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
        private struct UNIVERSAL_NAME_INFO 
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpUniversalName;
        }


        [DllImport("mpr.dll", EntryPoint = "WNetGetUniversalName")]
        private static extern int WNetGetUniversalName(string lpLocalPath,
            int dwInfoLevel,
            ref UNIVERSAL_NAME_INFO lpBuffer,
            ref int lpBufferSize);

        /// <summary>
        /// IntPtr overload for the second call, made when the struct-sized buffer proves too small.
        /// </summary>
        [DllImport("mpr.dll", EntryPoint = "WNetGetUniversalName", CharSet = CharSet.Auto)]
        private static extern int WNetGetUniversalName(string lpLocalPath,
            int dwInfoLevel,
            IntPtr lpBuffer,
            ref int lpBufferSize);

        /// <summary>
        /// Null or whitespace input gives an empty string. On a network drive, NO_ERROR returns the
        /// universal name and ERROR_NOT_CONNECTED returns empty; any other result, and any drive
        /// that is not a network drive, returns the input path unchanged.
        /// </summary>
        public static string GetUNCPath(string path)
        {
            string rc = String.Empty;

            if( (path == null) || string.IsNullOrEmpty(path.Trim()) )
            {
                rc = String.Empty;
            }
            else
            {
                if( IsUNCPath(path) )
                {
                    //no need to call error 2250 for paths that already start with \\
                    //hence the reason this wrapper was developed.
                    rc = path;
                }
                else
                {
                    rc = path;

                    DirectoryInfo di = new DirectoryInfo(path);
                    DriveInfo SelectedDrive = new DriveInfo(di.Root.Name);

                    if (SelectedDrive.DriveType == DriveType.Network)
                    {
                        UNIVERSAL_NAME_INFO UINFO = new UNIVERSAL_NAME_INFO();
                        // The struct holds just one pointer, while the API writes the string into
                        // the same buffer after it, so this first call normally returns
                        // ERROR_MORE_DATA and sets uBuffSize to the size needed.
                        int uBuffSize = Marshal.SizeOf(UINFO);

                        int retVal = WNetGetUniversalName(path, UNIVERSAL_NAME_INFO_LEVEL, ref UINFO, ref uBuffSize);
                        if (retVal == ERROR_MORE_DATA)
                        {
                            IntPtr ptr = Marshal.AllocHGlobal(uBuffSize);
                            try
                            {
                                retVal = WNetGetUniversalName(path, UNIVERSAL_NAME_INFO_LEVEL, ptr, ref uBuffSize);
                                if (retVal == NO_ERROR)
                                {
                                    // PtrToStructure copies the string into managed memory, so
                                    // freeing the native buffer afterwards in finally leaves UINFO
                                    // intact.
                                    UINFO = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(ptr, typeof(UNIVERSAL_NAME_INFO));
                                }
                            }
                            finally
                            {
                                Marshal.FreeHGlobal(ptr);
                            }
                        }

                        switch (retVal)
                        {
                            case NO_ERROR:
                                rc = UINFO.lpUniversalName;
                                break;
                            case ERROR_NOT_CONNECTED:
                                rc = String.Empty;
                                break;
                        }
                    }
                }
            }

            return rc;

        }

        /// <summary>
        /// Checks only for a leading double backslash; path must be non-null.
        /// </summary>
        public static bool IsUNCPath(string path)
        {
            return path.StartsWith("\\\\");
        }  
    }
}
