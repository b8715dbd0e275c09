// The new advisor's bubble browser, from MelmeNex.Old.UI.AdvisorWebBrowser (002).
namespace MelmeNex.Core
{
    using System.Windows.Forms;

    /// <summary>
    /// Wraps the <see cref="WebBrowser"/> class to either enable or disable shortcuts.
    /// </summary>
    public class AdvisorWebBrowser : WebBrowser
    {
        private const int WM_KEYDOWN = 0x0100;

        public AdvisorWebBrowser()
        {
        }

        /// <summary>
        /// Determines whether the browser filters keyboard shortcuts.
        /// </summary>
        public new bool WebBrowserShortcutsEnabled { get; set; }

        /// <summary>
        /// When WebBrowserShortcutsEnabled is set, only the F4 and Alt key presses are passed on
        /// to the browser's shortcut handling.
        /// </summary>
        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            if (this.WebBrowserShortcutsEnabled && msg.Msg == WM_KEYDOWN)
            {
                if ((msg.WParam.ToInt32() == (int)Keys.F4) || (msg.WParam.ToInt32() == (int)Keys.Menu))
                    return base.PreProcessMessage(ref msg);
                else return false;
            }
            return base.PreProcessMessage(ref msg);
        }
    }
}
