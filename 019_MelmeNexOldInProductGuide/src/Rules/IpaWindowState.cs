using MelmeNex.Old.Common;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// These are state of rules as they are executing. 
    /// This class holds state information for the particular IPA window,
    /// containing such things as the image currently being shown,
    /// a reference to the actual UI window, and so on.
    /// Its tracked in a collection in the surrounding Rules Engine.
    /// </summary>
    internal class IpaWindowState
    {
        #region Initialization
        /// <summary>
        /// The UI is fixed for the life of the state; flags start false, so the owner is not set
        /// and the first image not yet shown.
        /// </summary>
        public IpaWindowState(IIpaWindowUi ipaWindow) : base()
        {
            UI = ipaWindow;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The window/object that presents the 'window' to the user, including button and message forms.
        /// </summary>
        public IIpaWindowUi UI { get; private set; }

        /// <summary>
        /// True if the Owner has been set for this particular IPA window.
        /// Don't set if one window is managing the state for multiple windows.
        /// </summary>
        public bool OwnerHasBeenSet { get; set; }

        /// <summary>
        /// Indicates if the window has shown an image yet. 
        /// Only allow one change to the image to start, after that stay with the one image.
        /// Way to allow the image to change only once on startup, but not afterwards.
        /// </summary>
        public bool ShownFirstImage { get; set; }

        /// <summary>
        /// Exact path of the current IPA message.
        /// </summary>
        public string CurrentMesssagePath { get; set; }
        #endregion
    }
}
