namespace Sage.Zenvato.Advisor.Hook
{
    using System;
    using System.Drawing;
    using MelmeNex.Old.Common;


    /// <summary>
    /// When a Window Position changes messages comes from Windows #.  Instances of this class is how information 
    /// about the window change is transfered to the WindowPosChanged events listener.
    /// </summary>
    public class WinPosChangedArg
    {        
        /// <summary>
        /// Everything except the coordinates is fixed at construction. The flag properties decode
        /// the raw SWP bits.
        /// </summary>
        private IntPtr _hwnd;
        private Rectangle _windowCoord;
        private Win32.SWP_FLAGS _flags;
        private IntPtr _hwndAfterThisInZOrder;
        
        /// <summary>
        /// This read only property returns the handle of that window for which the message was received.
        /// </summary>
        public IntPtr WindowHandle
        {
            get
            {
                return _hwnd;
            }
        }

        /// <summary>
        /// A RECT containing new set of the coordinates of WindowHandle
        /// </summary>
        public Rectangle WindowCoordinates
        {
            get
            {
                return _windowCoord;
            }
            // The setter lets listeners replace the reported coordinates.
            set 
            { 
                _windowCoord = value;
            }

        }


        /// <summary>
        /// The handle of the window after this WindowHandle is placed in the Z order 
        /// </summary>
        public IntPtr AfterThisWindowInZOrder
        {
            get
            {
                return _hwndAfterThisInZOrder;
            }
        }

        /// <summary>
        /// if true, window still maintains its original coordinates 
        /// </summary>
        public bool NoMove
        {
            get
            {
                // Each flag test is a single-bit AND, so any combination of flags can be true at
                // once.
                return ((_flags & Win32.SWP_FLAGS.SWP_NOMOVE) == Win32.SWP_FLAGS.SWP_NOMOVE);
            }
        }

        /// <summary>
        /// If true window maintains its current size
        /// </summary>
        public bool NoSizeChange
        {
            get
            {
                return ((_flags & Win32.SWP_FLAGS.SWP_NOSIZE) == Win32.SWP_FLAGS.SWP_NOSIZE);
            }
        }

        /// <summary>
        /// If true don't activate the window
        /// </summary>
        public bool NoActivation
        {
            get
            {
                return ((_flags & Win32.SWP_FLAGS.SWP_NOACTIVATE) == Win32.SWP_FLAGS.SWP_NOACTIVATE);
            }
        }

        /// <summary>
        /// If true then show this window
        /// </summary>
        public bool ShowWindow
        {
            get
            {
                return ((_flags & Win32.SWP_FLAGS.SWP_SHOWWINDOW) == Win32.SWP_FLAGS.SWP_SHOWWINDOW);
            }
        }

        /// <summary>
        /// If true don't change the z order of the window 
        /// </summary>
        public bool NoZOrder
        {
            get
            {
                return ((_flags & Win32.SWP_FLAGS.SWP_NOZORDER) == Win32.SWP_FLAGS.SWP_NOZORDER);
            }
        }
        
        /// <summary>
        /// Width and height are stored as given, so the rectangle's Right is left plus width. For
        /// example, left 100 and width 50 give Right 150.
        /// </summary>
        public WinPosChangedArg(IntPtr hwnd, int left, int top, int width, int hgt, IntPtr hwndAfterThisInZOrder, uint flags)
        {
            _hwnd = hwnd;
            _windowCoord = new Rectangle(left, top, width, hgt);
            _hwndAfterThisInZOrder = hwndAfterThisInZOrder;
            // Any uint is cast directly. Bits that the enum does not name are kept but never
            // tested.
            _flags = (Win32.SWP_FLAGS)flags;
        }
    }
}
