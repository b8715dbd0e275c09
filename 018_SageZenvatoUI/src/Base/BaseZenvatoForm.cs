using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The base of the program's own windows (over the framework's BaseForm: Initialize, view state,
    /// about-to-close): the standard background colour, the advisor notification icon (top right; the
    /// derived window's designer code places it), the window's help map id.
    /// </summary>
    public class BaseZenvatoForm : BaseForm
    {
        public static readonly Color STANDARD_BACKGROUND_COLOR = Color.FromArgb(239, 239, 239);

        /// <summary>
        /// The advisor's saved-tips icon. Typed as a UserControl while Controls.AdvisorNotificationIcon
        /// stays out of the build (the business layer's advisor model is missing); the icon is
        /// hidden, as AdvisorNotificationIcon is while the window has no saved tips.
        /// </summary>
        protected UserControl m_advisorNotificationIcon;

        public BaseZenvatoForm()
        {
            m_advisorNotificationIcon = new UserControl();
            m_advisorNotificationIcon.Name = "m_advisorNotificationIcon";
            m_advisorNotificationIcon.Size = new Size(16, 16);
            m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_advisorNotificationIcon.Visible = false;
            Controls.Add(m_advisorNotificationIcon);

            BackColor = STANDARD_BACKGROUND_COLOR;
            ShowIcon = false;
        }

        /// <summary>The help map id of the window (what its Help button shows).</summary>
        public int HelpLevel { get; set; }

        /// <summary>Whether the window is one that is shown modally (a progress or wait window).</summary>
        public bool IsModal { get; set; }

        /// <summary>Asks the main window to show the help topic of the map id for the given window.</summary>
        protected static void ShowOurHelp(int hwnd, int mapId)
        {
            PAWHelp.ShowOurHelp(hwnd, mapId);
        }

        /// <summary>The F1 handler of the program's windows: the help topic of HelpLevel.</summary>
        protected void ZenvatoDialogHelpRequested(object sender, HelpEventArgs e)
        {
            ShowOurHelp(Handle.ToInt32(), HelpLevel);
            e.Handled = true;
        }

        private const int WM_SESSIONEXPIRED = 5040;

        /// <summary>The session has expired and the program is logging out: closing must not be held up.</summary>
        public bool IsAutoLogoutPending { get; private set; }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SESSIONEXPIRED)
            {
                IsAutoLogoutPending = true;
            }
            base.WndProc(ref m);
        }
    }
}
