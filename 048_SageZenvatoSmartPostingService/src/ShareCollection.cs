using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.BusinessLogic.DataAccess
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
    /// The shares of this machine (NetShareEnum, level 2). Where the LanMan API is absent the machine
    /// shares nothing and the collection is empty.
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
    }
}
