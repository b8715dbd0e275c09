using System;
using System.Runtime.InteropServices;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// These are raw GDI and kernel32 entry points. Every handle made by CreateDC must be released
    /// with DeleteDC, and fonts selected into a DC should be restored before DeleteObject is called
    /// on them.
    /// </summary>
    public class Win32GdiInterop
    {
        /// <summary>
        /// Specifies information on the display device capabilities.
        /// </summary>
        public enum DeviceCapIndex
        {
            /// <summary>
            /// Width, in pixels, of the screen; or for printers, 
            /// the width, in pixels, of the printable area of the page.
            /// </summary>
            HORZRES = 8,

            /// <summary>
            /// Height, in raster lines, of the screen; or 
            /// for printers, the height, in pixels, of the printable area of the page.
            /// </summary>
            VERTRES = 10,

            /// <summary>
            /// Number of pixels per logical inch along the width of the screen.
            /// </summary>
            LOGPIXELSX = 88,

            /// <summary>
            /// Number of pixels per logical inch along the height of the screen.
            /// </summary>
            LOGPIXELSY = 90,

            /// <summary>
            /// For printing devices: the width of the physical page, in device units. 
            /// For example, a printer set to print at 600 dpi on 8.5-by-11-inch paper 
            /// has a physical width value of 5100 device units.
            /// Note that the physical page is almost always greater than the 
            /// printable area of the page, and never smaller.
            /// </summary>
            PHYSICALWIDTH = 110,

            /// <summary>
            /// For printing devices: the height of the physical page, in device units. 
            /// For example, a printer set to print at 600 dpi on an 8.5-by-11-inch piece 
            /// of paper has a physical height value of 6600 device units.
            /// </summary>
            PHYSICALHEIGHT = 111,

            /// <summary>
            /// For printing devices: the distance from the left edge of the physical 
            /// page to the left edge of the printable area, in device units. 
            /// For example, a printer set to print at 600 dpi on 8.5-by-11-inch paper, 
            /// that cannot print on the leftmost 0.25 inch of paper, has a horizontal 
            /// physical offset of 150 device units.
            /// </summary>
            PHYSICALOFFSETX = 112,

            /// <summary>
            /// For printing devices: the distance from the top edge of the physical page 
            /// to the top edge of the printable area, in device units. For example, a 
            /// printer set to print at 600 dpi on 8.5-by-11-inch paper, that cannot 
            /// print on the topmost 0.5 inch of paper, has a vertical physical offset 
            /// of 300 device units.
            /// </summary>
            PHYSICALOFFSETY = 113
        }

        /// <summary>
        /// Size structure from the Win32 API.
        /// </summary>
        public struct Size
        {
            /// <summary>
            /// Field order matches the Win32 SIZE layout, so cx must stay before cy.
            /// </summary>
            public int cx;
            public int cy;
        }

        /// <summary>
        /// TextMetrics structure from the Win32 API.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto), Serializable]
        public struct TEXTMETRIC
        {
            /// <summary>
            /// The field order and types must match the native TEXTMETRICW exactly. Reordering them
            /// or changing char to byte breaks the marshalled values.
            /// </summary>
            public int tmHeight;
            public int tmAscent;
            public int tmDescent;
            public int tmInternalLeading;
            public int tmExternalLeading;
            public int tmAveCharWidth;
            public int tmMaxCharWidth;
            public int tmWeight;
            public int tmOverhang;
            public int tmDigitizedAspectX;
            public int tmDigitizedAspectY;
            /// <summary>
            /// These are 2-byte chars because GetTextMetrics is imported with CharSet.Unicode.
            /// </summary>
            public char tmFirstChar;
            public char tmLastChar;
            public char tmDefaultChar;
            public char tmBreakChar;
            public byte tmItalic;
            public byte tmUnderlined;
            public byte tmStruckOut;
            public byte tmPitchAndFamily;
            public byte tmCharSet;
        }

        /// <summary>
        /// CreateDC
        /// </summary>
        /// <param name="strDriver"></param>
        /// <param name="strDevice"></param>
        /// <param name="strOutput"></param>
        /// <param name="pData"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll", EntryPoint = "CreateDC", CharSet = CharSet.Auto)]
        public static extern IntPtr CreateDC(
        string strDriver,
        string strDevice,
        string strOutput,
        IntPtr pData
        );

        /// <summary>
        /// DeleteDC
        /// </summary>
        /// <param name="hDC"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
        public static extern bool DeleteDC(
        IntPtr hDC
        );


        /// <summary>
        /// Get the mapping mode
        /// </summary>
        /// <param name="hDC">Device context</param>
        /// <returns></returns>
        [DllImport("gdi32", EntryPoint = "GetMapMode")]
        public static extern int GetMapMode(IntPtr hDC);

        /// <summary>
        /// Set the mapping mode
        /// </summary>
        /// <param name="hDC">Device context</param>
        /// <param name="nMapMode">Required mapping mode</param>
        /// <returns></returns>
        [DllImport("gdi32", EntryPoint = "SetMapMode")]
        public static extern int SetMapMode(IntPtr hDC, int nMapMode);

        /// <summary>
        /// SelectObject 
        /// </summary>
        /// <param name="hDC">The device context handle</param>
        /// <param name="font">Pointer to the object to select</param>
        /// <returns>A pointer to the selected objects</returns>
        [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
        public static extern int SelectObject([In]IntPtr hDC
            , [In]IntPtr font);


        /// <summary>
        /// DeleteObject (font)
        /// </summary>
        /// <param name="objectHandle">Object to delete</param>
        /// <returns>true on success</returns>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(
            [In]IntPtr objectHandle);

        /// <summary>
        /// GetTextMetrics
        /// </summary>
        /// <param name="hdc">The device context</param>
        /// <param name="lptm">The metric structure to fill</param>
        /// <returns>true on success</returns>
        [DllImport("gdi32.dll", EntryPoint = "GetTextMetrics", CharSet=CharSet.Unicode)]
        public static extern bool GetTextMetrics(IntPtr hdc, ref Win32GdiInterop.TEXTMETRIC lptm);

        /// <summary>
        ///  Win32 GetTextExtentPoint32 wrapper, for unicode
        /// </summary>
        /// <param name="hdc">The device context</param>
        /// <param name="str">The text</param>
        /// <param name="length">The length of the string</param>
        /// <param name="lpSize">The size to fill</param>
        /// <returns>true on success</returns>
        [DllImport("gdi32.dll", EntryPoint = "GetTextExtentPoint32", CharSet=CharSet.Unicode)]
        public static extern bool GetTextExtentPoint32(
            IntPtr hdc
            , string str
            , int length
            , ref Win32GdiInterop.Size lpSize);

        /// <summary>
        /// GetDeviceCaps
        /// </summary>
        /// <param name="hdc">The device context</param>
        /// <param name="nIndex">The index for the capability</param>
        /// <returns></returns>
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", CharSet=CharSet.Auto)]
        public static extern int GetDeviceCaps(
            IntPtr hdc,
            int nIndex
            );

        /// <summary>
        /// GlobalLock
        /// </summary>
        /// <param name="hMem"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint="GlobalLock",CharSet=CharSet.Auto)]
        public static extern IntPtr GlobalLock(
            IntPtr hMem
            );

        /// <summary>
        /// GlobalFree
        /// </summary>
        /// <param name="hMem"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint="GlobalFree",CharSet=CharSet.Auto)]
        public static extern IntPtr GlobalFree(
            IntPtr hMem
            );

        /// <summary>
        /// GlobalUnlock
        /// </summary>
        /// <param name="hMem"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint="GlobalUnlock",CharSet=CharSet.Auto)]
        public static extern IntPtr GlobalUnlock(
            IntPtr hMem
            );

    }
}
