// Stands in for CabDotNet's CabDecompressor (see CabFormat.cs): ExtractFiles reads a cabinet and, per file,
// raises NotifyCopyFile (the handler answers a handle from CabIO.FileOpen, 0 to skip, -1 to stop), writes the
// file's data to that handle and raises NotifyCloseFile, as FDI's FDICopy does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mischel.CabDotNet
{
    public class CabDecompressor : IDisposable
    {
        public event NotifyEventHandler NotifyCopyFile;
        public event NotifyEventHandler NotifyCloseFile;

        public bool ExtractFiles(string cabFullPath)
        {
            using (var r = new BinaryReader(File.OpenRead(CabFormat.LocalPath(cabFullPath))))
            {
                if (r.ReadUInt32() != CabFormat.Signature)
                    throw new InvalidDataException("Not a cabinet file: " + cabFullPath);
                r.ReadBytes(12);
                uint filesStart = r.ReadUInt32();
                r.ReadBytes(6);
                int folderCount = r.ReadUInt16();
                int fileCount = r.ReadUInt16();
                ushort flags = r.ReadUInt16();
                r.ReadBytes(4);
                int headerReserve = 0, folderReserve = 0, dataReserve = 0;
                if ((flags & CabFormat.FlagReservePresent) != 0)
                {
                    headerReserve = r.ReadUInt16();
                    folderReserve = r.ReadByte();
                    dataReserve = r.ReadByte();
                    r.ReadBytes(headerReserve);
                }
                if ((flags & 0x0003) != 0)
                    throw new NotSupportedException("Cabinets that span several files are not read.");

                var folderData = new List<byte[]>();
                var folders = new List<KeyValuePair<uint, int>>();
                for (int f = 0; f < folderCount; f++)
                {
                    uint start = r.ReadUInt32();
                    int blocks = r.ReadUInt16();
                    if (r.ReadUInt16() != 0)
                        throw new NotSupportedException("Only stored (uncompressed) folders are read without cabinet.dll.");
                    r.ReadBytes(folderReserve);
                    folders.Add(new KeyValuePair<uint, int>(start, blocks));
                }
                foreach (var folder in folders)
                {
                    r.BaseStream.Position = folder.Key;
                    var data = new MemoryStream();
                    for (int b = 0; b < folder.Value; b++)
                    {
                        r.ReadUInt32();
                        int n = r.ReadUInt16();
                        r.ReadUInt16();
                        r.ReadBytes(dataReserve);
                        data.Write(r.ReadBytes(n), 0, n);
                    }
                    folderData.Add(data.ToArray());
                }

                r.BaseStream.Position = filesStart;
                for (int i = 0; i < fileCount; i++)
                {
                    int size = (int)r.ReadUInt32();
                    int offset = (int)r.ReadUInt32();
                    int folder = r.ReadUInt16();
                    var args = new FdiNotification { FileDate = r.ReadInt16(), FileTime = r.ReadInt16(), FileAttributes = r.ReadInt16() };
                    var name = new List<byte>();
                    for (byte c = r.ReadByte(); c != 0; c = r.ReadByte())
                        name.Add(c);
                    args.str1 = ((args.FileAttributes & CabFormat.AttrNameIsUtf) != 0 ? Encoding.UTF8 : Encoding.Default).GetString(name.ToArray());

                    var copy = new NotifyEventArgs(args);
                    NotifyCopyFile?.Invoke(this, copy);
                    if (copy.Result == -1)
                        return false;
                    if (copy.Result == 0)
                        continue;
                    args.FileHandle = new IntPtr(copy.Result);
                    CabIO.StreamOf(args.FileHandle).Write(folderData[folder], offset, size);
                    var close = new NotifyEventArgs(args);
                    NotifyCloseFile?.Invoke(this, close);
                    if (close.Result != 1)
                        return false;
                }
            }
            return true;
        }

        public void Dispose()
        {
        }
    }
}
