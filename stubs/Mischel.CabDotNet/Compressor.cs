// Stands in for CabDotNet's CabCompressor (see CabFormat.cs): collects files with AddFile and writes the cabinet
// CabInfo.CabPath + CabInfo.CabName on FlushCabinet. A new folder starts once the current one holds
// CabInfo.MaxFolderSize bytes; one cabinet holds everything (no spanning).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mischel.CabDotNet
{
    public class CabCompressor : IDisposable
    {
        private class Entry
        {
            public string Name;
            public byte[] Data;
            public ushort Date, Time, Attributes;
            public int Folder;
            public uint FolderOffset;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private readonly List<long> folderSizes = new List<long>();

        public FciCurrentCab CabInfo { get; } = new FciCurrentCab();
        public object UserData { get; set; }

        public void AddFile(string fileName, string nameInCab, bool execute, FciCompression compressionType)
        {
            if ((compressionType & FciCompression.MaskType) != FciCompression.None)
                throw new NotSupportedException("Only stored (uncompressed) data can be packed without cabinet.dll.");

            string path = CabFormat.LocalPath(fileName);
            byte[] data = File.ReadAllBytes(path);
            if (folderSizes.Count == 0 || (CabInfo.MaxFolderSize > 0 && folderSizes[folderSizes.Count - 1] >= CabInfo.MaxFolderSize))
                folderSizes.Add(0);
            int folder = folderSizes.Count - 1;

            var entry = new Entry
            {
                Name = nameInCab.Replace('/', '\\'),
                Data = data,
                Attributes = FCntl.FAttrsFromFileAttributes(File.GetAttributes(path), execute),
                Folder = folder,
                FolderOffset = (uint)folderSizes[folder]
            };
            CabFormat.ToDos(File.GetLastWriteTime(path), out entry.Date, out entry.Time);
            folderSizes[folder] += data.Length;
            entries.Add(entry);
        }

        public void FlushCabinet()
        {
            bool reserve = CabInfo.HeaderReserve != 0 || CabInfo.FolderReserve != 0 || CabInfo.DataReserve != 0;
            var names = new List<byte[]>();
            foreach (Entry e in entries)
            {
                bool ascii = true;
                foreach (char c in e.Name) ascii &= c < 0x80;
                if (!ascii) e.Attributes |= CabFormat.AttrNameIsUtf;
                names.Add(Encoding.UTF8.GetBytes(e.Name));
            }

            // Offsets: header, folders, files, then each folder's data blocks.
            long headerSize = 36 + (reserve ? 4 + CabInfo.HeaderReserve : 0);
            long folderEntrySize = 8 + CabInfo.FolderReserve;
            long filesStart = headerSize + folderEntrySize * folderSizes.Count;
            long dataStart = filesStart;
            for (int i = 0; i < entries.Count; i++)
                dataStart += 16 + names[i].Length + 1;
            var blockCounts = new int[folderSizes.Count];
            var folderStarts = new long[folderSizes.Count];
            long offset = dataStart;
            for (int f = 0; f < folderSizes.Count; f++)
            {
                blockCounts[f] = (int)((folderSizes[f] + CabFormat.MaxDataBlock - 1) / CabFormat.MaxDataBlock);
                folderStarts[f] = offset;
                offset += blockCounts[f] * (8L + CabInfo.DataReserve) + folderSizes[f];
            }

            string cabFile = CabFormat.LocalPath(Path.Combine(CabInfo.CabPath ?? string.Empty, CabInfo.CabName));
            using (var w = new BinaryWriter(File.Create(cabFile)))
            {
                w.Write(CabFormat.Signature);
                w.Write(0u);
                w.Write((uint)offset);
                w.Write(0u);
                w.Write((uint)filesStart);
                w.Write(0u);
                w.Write((byte)3);
                w.Write((byte)1);
                w.Write((ushort)folderSizes.Count);
                w.Write((ushort)entries.Count);
                w.Write(reserve ? CabFormat.FlagReservePresent : (ushort)0);
                w.Write((ushort)CabInfo.SetId);
                w.Write((ushort)Math.Max(0, CabInfo.CabinetNumber - 1));
                if (reserve)
                {
                    w.Write((ushort)CabInfo.HeaderReserve);
                    w.Write((byte)CabInfo.FolderReserve);
                    w.Write((byte)CabInfo.DataReserve);
                    w.Write(new byte[CabInfo.HeaderReserve]);
                }
                for (int f = 0; f < folderSizes.Count; f++)
                {
                    w.Write((uint)folderStarts[f]);
                    w.Write((ushort)blockCounts[f]);
                    w.Write((ushort)0);               // stored
                    w.Write(new byte[CabInfo.FolderReserve]);
                }
                for (int i = 0; i < entries.Count; i++)
                {
                    Entry e = entries[i];
                    w.Write((uint)e.Data.Length);
                    w.Write(e.FolderOffset);
                    w.Write((ushort)e.Folder);
                    w.Write(e.Date);
                    w.Write(e.Time);
                    w.Write(e.Attributes);
                    w.Write(names[i]);
                    w.Write((byte)0);
                }
                for (int f = 0; f < folderSizes.Count; f++)
                {
                    var folderData = new MemoryStream();
                    foreach (Entry e in entries)
                        if (e.Folder == f)
                            folderData.Write(e.Data, 0, e.Data.Length);
                    byte[] bytes = folderData.ToArray();
                    for (int at = 0; at < bytes.Length; at += CabFormat.MaxDataBlock)
                    {
                        int n = Math.Min(CabFormat.MaxDataBlock, bytes.Length - at);
                        w.Write(0u);                  // no checksum
                        w.Write((ushort)n);
                        w.Write((ushort)n);
                        w.Write(new byte[CabInfo.DataReserve]);
                        w.Write(bytes, at, n);
                    }
                }
            }
            entries.Clear();
            folderSizes.Clear();
        }

        public void Dispose()
        {
            entries.Clear();
            folderSizes.Clear();
        }
    }
}
