// Stands in for CabDotNet's CabIO and FCntl (see CabFormat.cs): the file handles the FDI notifications hand
// around, and the DOS date/time and attribute conversions of the cabinet's file entries.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Mischel.CabDotNet
{
    public static class CabIO
    {
        /// <summary>Opens a file and returns a handle to it, or -1 with err set when it can't be opened.</summary>
        public static IntPtr FileOpen(string fileName, FileAccess access, FileShare share, FileMode mode, ref short err)
        {
            try
            {
                FileStream stream = new FileStream(CabFormat.LocalPath(fileName), mode, access, share);
                return GCHandle.ToIntPtr(GCHandle.Alloc(stream));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                err = (short)(Marshal.GetHRForException(ex) & 0xFFFF);
                return new IntPtr(-1);
            }
        }

        /// <summary>Closes a handle from FileOpen; 0 on success, -1 with err set otherwise.</summary>
        public static int FileClose(IntPtr hf, ref short err, object userData)
        {
            try
            {
                GCHandle handle = GCHandle.FromIntPtr(hf);
                ((Stream)handle.Target).Close();
                handle.Free();
                return 0;
            }
            catch (Exception ex)
            {
                err = (short)(Marshal.GetHRForException(ex) & 0xFFFF);
                return -1;
            }
        }

        internal static Stream StreamOf(IntPtr hf)
        {
            return (Stream)GCHandle.FromIntPtr(hf).Target;
        }
    }

    public static class FCntl
    {
        public static DateTime DateTimeFromDosDateTime(short dosDate, short dosTime)
        {
            int date = (ushort)dosDate, time = (ushort)dosTime;
            int year = ((date >> 9) & 0x7F) + 1980;
            int month = Math.Max(1, Math.Min(12, (date >> 5) & 0x0F));
            int day = Math.Max(1, Math.Min(DateTime.DaysInMonth(year, month), date & 0x1F));
            return new DateTime(year, month, day, Math.Min(23, (time >> 11) & 0x1F), Math.Min(59, (time >> 5) & 0x3F), Math.Min(59, (time & 0x1F) * 2));
        }

        public static FileAttributes FileAttributesFromFAttrs(short fattrs)
        {
            FileAttributes result = 0;
            if ((fattrs & 0x01) != 0) result |= FileAttributes.ReadOnly;
            if ((fattrs & 0x02) != 0) result |= FileAttributes.Hidden;
            if ((fattrs & 0x04) != 0) result |= FileAttributes.System;
            if ((fattrs & 0x20) != 0) result |= FileAttributes.Archive;
            return result == 0 ? FileAttributes.Normal : result;
        }

        internal static ushort FAttrsFromFileAttributes(FileAttributes attributes, bool execute)
        {
            ushort result = 0;
            if ((attributes & FileAttributes.ReadOnly) != 0) result |= 0x01;
            if ((attributes & FileAttributes.Hidden) != 0) result |= 0x02;
            if ((attributes & FileAttributes.System) != 0) result |= 0x04;
            if ((attributes & FileAttributes.Archive) != 0) result |= 0x20;
            if (execute) result |= CabFormat.AttrExec;
            return result;
        }
    }
}
