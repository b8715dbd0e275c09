/*
 * Browser control that lets the loaded page's script report clicks back to .NET code. The
 * constructor makes the control its own ObjectForScripting, so page script can call
 * WebBrowser_CallbackForLinkClicked through window.external. That call forwards the notification
 * id and parameter to any LinkClicked subscribers. SetAsDefaultControl turns off navigation,
 * drag-and-drop, script error dialogs, scroll bars and browser shortcuts.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PelvoVia.End.FormControls
{
    /// <summary>
    /// ComVisible is required because the instance itself is assigned as ObjectForScripting, and
    /// the WebBrowser rejects an object that is not COM-visible.
    /// </summary>
    [ComVisible(true)]
    public class TLWebBrowserControl : WebBrowser
    {
        #region Delegates
        public delegate void LinkClickedHandler(string notificationId, string param);
        #endregion

        #region Events
        public event LinkClickedHandler LinkClicked;
        #endregion

        #region Helper Functions
        protected void DoLinkClicked(string notificationId, string param)
        {
            // With no subscriber, a callback from the page is simply dropped.
            if (this.LinkClicked != null)
            {
                this.LinkClicked(notificationId, param);
            }
        }
        #endregion Helper Functions

        #region Constructors
        public TLWebBrowserControl()
        {
            ObjectForScripting = this;
            InitializeComponent();            
        }
        #endregion

        #region Public Functions
        public void SetAsDefaultControl()
        {
            AllowNavigation = false;
            AllowWebBrowserDrop = false;

            // Suppress error dialogs
            ScriptErrorsSuppressed = true;

            // Set our preferences
            ScrollBarsEnabled = false;

            // No http short keys.
            WebBrowserShortcutsEnabled = false;
        }

        public void WebBrowser_CallbackForLinkClicked(string notificationId, string param)
        {
            // We'll catch the event from the scriptlet control here

            DoLinkClicked(notificationId, param);
        }
        #endregion Public Functions

		#region wizard designer stuff
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
 
		}
		#endregion
    }
}
