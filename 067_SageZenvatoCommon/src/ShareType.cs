/*
 * Kinds of share. Disk is 0, so HasFlag(ShareType.Disk) is always true.
 */
namespace Sage.Zenvato.Common
{
    using System;

    [Flags]
    public enum ShareType
    {
        Device = 2,
        Disk = 0,   
        IPC = 3,
        Printer = 1,
        Special = -2147483648
    }
}
