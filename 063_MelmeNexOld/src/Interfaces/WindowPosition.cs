using System.Drawing;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The WindowPosition struct specifies the current window location.
    /// </summary>
    public class WindowPosition
    {
        /// <summary>
        /// The host window identification
        /// </summary>
        public IWindowIdentification WindowIdentity { get; private set; }

        /// <summary>
        /// The rectangle specifying the location on the host window.
        /// </summary>
        public Rectangle Coordinates { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowPosition(IWindowIdentification identification)
        {
            // Only the identity is fixed at construction; Coordinates can be updated as the window
            // moves.
            WindowIdentity = identification;
        }
    }
}
