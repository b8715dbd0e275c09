/*
 * Holds one window position change: a window handle, a rectangle built from left, top, width and
 * height, the handle it goes after in Z order, and the SWP flags, which the read-only boolean
 * properties test. Only the rectangle can be replaced after construction.
 */
using System;
using System.Drawing;

using static MelmeNex.Old.Common.Win32;

namespace MelmeNex.Old.InProductGuide.Ui
{
    public class WinPosChangedArg
    {
        IntPtr _hwnd;
        Rectangle _windowCoord;
        SWP_FLAGS _flags;
        IntPtr _hwndAfterThisInZOrder;

        public IntPtr WindowHandle {
            get {
                return _hwnd;
            }
        }

        public Rectangle WindowCoordinates
        {
            get
            {
                return _windowCoord;
            }
            set
            {
                _windowCoord = value;
            }
        }

        public IntPtr AfterThisWindowInZOrder
        {
            get
            {
                return _hwndAfterThisInZOrder;
            }
        }

        /// <summary>
        /// Each flag property is true only when every bit of its SWP_FLAGS value is set in the
        /// stored flags; other bits do not matter.
        /// </summary>
        public bool NoMove
        {
            get
            {
                return (_flags & SWP_FLAGS.SWP_NOMOVE) == SWP_FLAGS.SWP_NOMOVE;
            }
        }
        public bool NoSizeChange
        {
            get
            {
                return (_flags & SWP_FLAGS.SWP_NOSIZE) == SWP_FLAGS.SWP_NOSIZE;
            }
        }
        public bool NoActivation
        {
            get
            {
                return (_flags & SWP_FLAGS.SWP_NOACTIVATE) == SWP_FLAGS.SWP_NOACTIVATE;
            }
        }
        public bool ShowWindow
        {
            get
            {
                return (_flags & SWP_FLAGS.SWP_SHOWWINDOW) == SWP_FLAGS.SWP_SHOWWINDOW;
            }
        }
        public bool NoZOrder
        {
            get
            {
                return (_flags & SWP_FLAGS.SWP_NOZORDER) == SWP_FLAGS.SWP_NOZORDER;
            }
        }

        public WinPosChangedArg(IntPtr hwnd, int left, int top, int width, int hgt, IntPtr hwndAfterThisInZOrder,
                                uint flags)
        {
            _hwnd = hwnd;
            // Width and height are sizes, not right and bottom edges; for example, left 10 and
            // width 200 give a Right of 210.
            _windowCoord = new Rectangle(left, top, width, hgt);
            _hwndAfterThisInZOrder = hwndAfterThisInZOrder;
            _flags = (SWP_FLAGS)flags;
        }
    }
}
