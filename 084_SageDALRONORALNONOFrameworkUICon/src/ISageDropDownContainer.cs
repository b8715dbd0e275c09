using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// This delegate defines the signature required to support
    /// "user services" type event subscriptions (.i.e, those that are propegated
    /// through the workspace as code warrants).
    /// </summary>
    /// <param name="e">event arguement</param>
    public delegate void SageDropDownClosedEventHandler(SageDropDownClosedEventArgs e);

    /// <summary>
    /// Describes the reason that a drop-down container closed
    /// </summary>
    public enum SageDropDownCloseReason : int
    {
        /// <summary>The container was closed because application focus transitioned away from the container.</summary>
        AppFocusChange = 0,

        /// <summary>The container was closed because the user clicked somewhere other than the drop-down container.</summary>
        AppClicked     = 1,

        /// <summary>The container was closed because the user picked an item from the drop-down container.</summary>
        ItemClicked    = 2,

        /// <summary>The container was closed because the user pressed a key that indicated he was done with the drop-down container.</summary>
        Keyboard       = 3,

        /// <summary>The container was closed because app code called CloseDropDownContainer.</summary>
        CloseCalled    = 4,
    }
} /* namespace Sage.DALRONO.ACS.Framework.UI.Controls */
