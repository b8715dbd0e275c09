using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace Sage.Zenvato.Common
{
    /// <summary>A share of this machine (LanMan): its UNC name and the local folder it shares.</summary>
    public class Share
    {
        private const uint STYPE_MASK = 0x000000FF;
        private const uint STYPE_DISKTREE = 0;

        internal Share(string server, string netName, string path, uint shareType)
        {
            Server = server;
            NetName = netName;
            Path = path;
            ShareType = shareType;
        }

        public string Server { get; private set; }
        public string NetName { get; private set; }
        public string Path { get; private set; }
        public uint ShareType { get; private set; }

        /// <summary>A disk share (not a printer, device or IPC share).</summary>
        public bool IsFileSystem
        {
            get { return (ShareType & STYPE_MASK) == STYPE_DISKTREE && !string.IsNullOrEmpty(Path); }
        }

        /// <summary>The share's UNC name, \\server\name.</summary>
        public override string ToString()
        {
            return @"\\" + Server + @"\" + NetName;
        }
    }

    /// <summary>
    /// The shares of this machine (NetShareEnum, level 2), and the shares seen from it: the UNC path
    /// a mapped drive letter is connected to and the system's "map network drive" dialog (mpr.dll).
    /// Where those APIs are absent the machine shares nothing (the collection is empty), a path
    /// stays as it is and no drive is connected.
    /// </summary>
    public class ShareCollection : IEnumerable<Share>
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHARE_INFO_2
        {
            public string shi2_netname;
            public uint shi2_type;
            public string shi2_remark;
            public uint shi2_permissions;
            public uint shi2_max_uses;
            public uint shi2_current_uses;
            public string shi2_path;
            public string shi2_passwd;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(string serverName, int level, out IntPtr bufPtr, int prefMaxLen,
                                               out int entriesRead, out int totalEntries, ref int resumeHandle);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        private readonly List<Share> m_shares = new List<Share>();

        public ShareCollection()
        {
            string server = Dns.GetHostName();
            try
            {
                IntPtr buffer;
                int read, total, resume = 0;
                if (NetShareEnum(null, 2, out buffer, -1, out read, out total, ref resume) == 0)
                {
                    try
                    {
                        int size = Marshal.SizeOf(typeof(SHARE_INFO_2));
                        for (int i = 0; i < read; i++)
                        {
                            SHARE_INFO_2 info = (SHARE_INFO_2)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SHARE_INFO_2));
                            m_shares.Add(new Share(server, info.shi2_netname, info.shi2_path, info.shi2_type));
                        }
                    }
                    finally
                    {
                        NetApiBufferFree(buffer);
                    }
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        public IEnumerator<Share> GetEnumerator()
        {
            return m_shares.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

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
