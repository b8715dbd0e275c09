/*
 * Declares managed entry points for GDI device-context, bitmap and block-transfer calls, plus
 * user32's ReleaseDC behind a one-argument wrapper, for use only within this assembly.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace MelmeNex.Shared
{
    /// <summary>
    /// Skips the runtime's unmanaged-code permission stack walk on every call into these imports.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal class GDI32
    {
        const string GDI32_DLL = "gdi32.dll";

        [DllImport(GDI32_DLL)]
        public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest,
            int nWidth, int nHeight, IntPtr hObjectSource, int nXSrc, int nYSrc, int dwRop);

        [DllImport(GDI32_DLL)]
        public static extern IntPtr CreateCompatibleBitmap
            (IntPtr hDC, int nWidth, int nHeight);

        /// <summary>
        /// SetLastError lets callers read the Win32 error code through Marshal.GetLastWin32Error
        /// after a failed call.
        /// </summary>
        [DllImport(GDI32_DLL, ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport(GDI32_DLL, ExactSpelling = true, SetLastError = true)]
        public static extern bool DeleteDC(IntPtr hdc);

        /// <summary>
        /// Always passes a zero window handle, so the caller supplies only the DC.
        /// </summary>
        public static bool ReleaseDC(IntPtr hdc)
        {
            return ReleaseDCNative(IntPtr.Zero, hdc);
        }

        [DllImport("user32.dll", EntryPoint = "ReleaseDC", ExactSpelling = true, SetLastError = true)]
        private static extern bool ReleaseDCNative(IntPtr hWnd, IntPtr hDC);

        [DllImport(GDI32_DLL, ExactSpelling = true, PreserveSig = true)]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport(GDI32_DLL, ExactSpelling = true, SetLastError = true)]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Standard raster operation for BitBlt's dwRop that copies source pixels unchanged.
        /// </summary>
        public const int SRCCOPY = 0x00CC0020;

    }
}
