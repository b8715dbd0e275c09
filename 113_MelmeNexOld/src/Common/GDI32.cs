/*
 * Exposes P/Invoke declarations for gdi32 functions that create memory device contexts and
 * compatible bitmaps, select objects into them, copy pixels with BitBlt and delete them, plus a
 * ReleaseDC wrapper routed through Win32.
 */
namespace MelmeNex.Old.Common
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows.Forms;

    /// <summary>
    /// Native GDI functions for device contexts and bitmaps.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public class GDI32
    {
        private const string GDI32_DLL = "gdi32.dll";
        /// <summary>
        /// Raster-operation code passed as dwRop to BitBlt to copy the source rectangle unchanged
        /// onto the destination.
        /// </summary>
        public const int SRCCOPY = 13369376;

        [DllImport(GDI32_DLL)]
        public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjectSource, int nXSrc, int nYSrc, int dwRop);

        [DllImport(GDI32_DLL)]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);

        /// <summary>
        /// SetLastError lets callers read the failure code through Marshal.GetLastWin32Error after
        /// a zero handle; BitBlt and CreateCompatibleBitmap do not capture it.
        /// </summary>
        [DllImport(GDI32_DLL, ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport(GDI32_DLL, ExactSpelling = true, SetLastError = true)]
        public static extern bool DeleteDC(IntPtr hdc);

        /// <summary>
        /// ReleaseDC lives in user32, not gdi32: released through Win32.ReleaseDC for a DC
        /// obtained without a window.
        /// </summary>
        public static bool ReleaseDC(IntPtr hdc)
        {
            return Win32.ReleaseDC(IntPtr.Zero, hdc) != 0;
        }

        [DllImport(GDI32_DLL, ExactSpelling = true)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport(GDI32_DLL, ExactSpelling = true, SetLastError = true)]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
