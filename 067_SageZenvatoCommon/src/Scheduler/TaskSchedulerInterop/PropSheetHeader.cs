using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop
{
    /// <summary>
    /// PROPSHEETHEADER (commctrl.h), passed to comctl32's PropertySheet to show a task's pages.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct PropSheetHeader
    {
        public int dwSize;
        public int dwFlags;
        public IntPtr hwndParent;
        public IntPtr hInstance;
        public IntPtr hIcon;
        public string pszCaption;
        public int nPages;
        public int nStartPage;
        public IntPtr phpage;
        public IntPtr pfnCallback;
        public IntPtr hbmWatermark;
        public IntPtr hplWatermark;
        public IntPtr hbmHeader;
    }
}
