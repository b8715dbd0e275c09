namespace MelmeNex.Old.UI
{
    using System.Windows.Forms;
    using MelmeNex.Old.Common;

    /// <summary>
    /// Wraps the <see cref="WebBrowser"/> class to either enable or disable shortcuts.
    /// </summary>
    public class AdvisorWebBrowser : WebBrowser
    {
        public AdvisorWebBrowser()
        {
            /* Do nothing */
        }


        /// <summary>
        /// Determines whether the browser filters keyboard shortcuts.
        /// </summary>
        public bool WebBrowserShortcutsEnabled { get; set; }



        /// <summary>
        /// Processes shortcut keys for the <see cref="System.Windows.Forms.WebBrowser"/> control.
        /// If the <see cref="WebBrowserShortcutsEnabled"/> property is set to true,
        /// only the F4 and Alt key presses are passed on.
        /// This method is called automatically when the application's message loop is entered.
        /// </summary>
        /// <param name="msg">The message to process.</param>
        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            if (this.WebBrowserShortcutsEnabled && msg.Msg == Win32.WM_KEYDOWN)
            {
                // When filtering is on, only F4 and Alt (Keys.Menu) key-downs go to the browser's
                // shortcut handling; any other key-down returns false, so no shortcut is run for
                // it.
                if ((msg.WParam.ToInt32() == (int)Keys.F4) || (msg.WParam.ToInt32() == (int)Keys.Menu))
                    return base.PreProcessMessage(ref msg);
                else return false;
            }

            // Messages other than key-downs, and every message while filtering is off, go through
            // unchanged.
            return base.PreProcessMessage(ref msg);

        }



    }
}
