// Stands in for the rest of CabDotNet (namespace Mischel.CabDotNet, an outside .NET wrapper of the Windows cabinet
// library cabinet.dll, FCI/FDI), of which 081 holds only a fragment (FciCompression, FciError, the FCI callback
// delegates, DecryptEventHandler). cabinet.dll can't be had under Mono, so these files write and read the cabinet
// format themselves, for stored data (FciCompression.None, the only kind 081 packs); other compression types are
// refused with NotSupportedException. Compiled into 081 (Sage.Zenvato.TrialConversion) beside its fragment.
// This file: the on-disk layout shared by CabCompressor and CabDecompressor.
using System;
using System.IO;

namespace Mischel.CabDotNet
{
    internal static class CabFormat
    {
        internal const uint Signature = 0x4643534D;     // "MSCF"
        internal const ushort FlagReservePresent = 0x0004;
        internal const int MaxDataBlock = 0x8000;       // uncompressed bytes per CFDATA block
        internal const ushort AttrExec = 0x40;
        internal const ushort AttrNameIsUtf = 0x80;

        /// <summary>Paths reach the Windows library with backslashes; here they use the running system's separator.</summary>
        internal static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        internal static void ToDos(DateTime t, out ushort date, out ushort time)
        {
            if (t.Year < 1980)
                t = new DateTime(1980, 1, 1);
            date = (ushort)(((t.Year - 1980) << 9) | (t.Month << 5) | t.Day);
            time = (ushort)((t.Hour << 11) | (t.Minute << 5) | (t.Second / 2));
        }
    }

    /// <summary>
    /// The cabinet being built (FCI's CCAB): its name and folder, size limits, reserve sizes and set numbers.
    /// </summary>
    public class FciCurrentCab
    {
        public int MaxCabinetSize;
        public int MaxFolderSize;
        public int HeaderReserve;
        public int FolderReserve;
        public int DataReserve;
        public int CabinetNumber;
        public int DiskNumber;
        public short SetId;
        public string DiskName = string.Empty;
        public string CabName = string.Empty;
        public string CabPath = string.Empty;
    }

    /// <summary>What an FDI notification carries about the file being extracted.</summary>
    public class FdiNotification
    {
        public string str1;          // the file's name in the cabinet
        public IntPtr FileHandle;    // the handle NotifyCopyFile returned, at NotifyCloseFile
        public short FileDate;       // DOS date
        public short FileTime;       // DOS time
        public short FileAttributes; // cabinet attribute bits
    }

    public class NotifyEventArgs : EventArgs
    {
        public FdiNotification args;
        /// <summary>NotifyCopyFile: a handle from CabIO.FileOpen, 0 to skip the file, -1 to stop. NotifyCloseFile: 1 when closed.</summary>
        public int Result;

        internal NotifyEventArgs(FdiNotification args)
        {
            this.args = args;
        }
    }

    public delegate void NotifyEventHandler(object sender, NotifyEventArgs e);

    /// <summary>Decryption notification of FDI; cabinets here are never encrypted, so none is raised.</summary>
    public class FdiDecryptEventArgs : EventArgs
    {
    }
}
