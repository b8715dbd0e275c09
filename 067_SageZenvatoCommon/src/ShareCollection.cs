using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// The network shares seen from this machine: the UNC path a mapped drive letter is connected
    /// to, and the system's "map network drive" dialog (the Windows networking API, mpr.dll).
    /// Where that API is absent no drive is mapped: a path stays as it is and no drive is connected.
    /// </summary>
    public static class ShareCollection
    {
        private const int NO_ERROR = 0;
        private const int RESOURCETYPE_DISK = 1;

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        [DllImport("mpr.dll")]
        private static extern int WNetConnectionDialog(IntPtr hwnd, int type);

        /// <summary>
        /// The path with its mapped drive letter replaced by the share it is connected to
        /// ("X:\Data" becomes "\\server\share\Data"); any other path is given back unchanged.
        /// </summary>
        public static string PathToUnc(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Length < 2 || path[1] != ':')
            {
                return path;
            }
            try
            {
                int length = 1024;
                StringBuilder remote = new StringBuilder(length);
                if (WNetGetConnection(path.Substring(0, 2), remote, ref length) == NO_ERROR)
                {
                    string rest = path.Substring(2).TrimStart('\\');
                    return rest.Length == 0 ? remote.ToString() : remote.ToString().TrimEnd('\\') + "\\" + rest;
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return path;
        }

        /// <summary>
        /// Shows the system's dialog for connecting a network drive, owned by the window given:
        /// 0 when the user connected one, else the system's error code (-1 where there is no such
        /// dialog).
        /// </summary>
        public static int ShowNetworkShareDialog(IntPtr owner)
        {
            try
            {
                return WNetConnectionDialog(owner, RESOURCETYPE_DISK);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            return -1;
        }
    }
}
