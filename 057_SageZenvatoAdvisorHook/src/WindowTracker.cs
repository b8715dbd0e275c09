/*
 * Reports the screen rectangle and visibility of one window handle, which is fixed at
 * construction, and converts the rectangle to a WPF Rect for callers that need that type.
 */
namespace Sage.Zenvato.Advisor.Hook
{
    using System;
    using System.Drawing;
    using MelmeNex.Old.Common;
    using MelmeNex.Old.Interfaces;

    public class WindowTracker : IWindowTracking
    {
        private IntPtr _handle;

        internal WindowTracker(IntPtr handle)
        {
            _handle = handle;
        }

        public Rectangle GetWindowRectangle()
        {
            Rectangle windRect = Rectangle.Empty;

            // Throws InvalidOperationException when the handle no longer names a window, instead
            // of returning an empty rectangle.
            if (!Win32.IsWindow(_handle))
            {
                throw new InvalidOperationException("Advisor.Hook.WindowTracker> Could not find window");
            }

            windRect = Win32.GetWindowRectangle(_handle);

            return windRect;
        }
      
        public bool IsVisible
        {
            get
            {
                return MelmeNex.Old.Common.Win32.IsWindowVisible(_handle);
            }

        }

        public System.Windows.Rect GetCoordinates()
        {

            Rectangle windRect = GetWindowRectangle();
            // Both types take left, top, width and height, so a window at 10,20 sized 300 by 200
            // becomes Rect(10, 20, 300, 200).
            return new System.Windows.Rect(windRect.Left, windRect.Top, windRect.Width, windRect.Height);
        }

    }
}
