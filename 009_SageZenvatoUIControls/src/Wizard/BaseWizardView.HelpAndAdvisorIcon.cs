using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// What wizard windows (012's, 059's, 093's) use of the program's window base, which lies
    /// above this part: the help map id and help call, the design-mode flag and the advisor's
    /// notification icon (hidden, as 018's BaseZenvatoForm keeps it).
    /// </summary>
    public partial class BaseWizardView
    {
        private UserControl m_advisorIcon;

        /// <summary>The help map id of the window (what its help link shows).</summary>
        public int HelpLevel { get; set; }

        public bool IsDesignMode
        {
            get { return BaseUserControl.IsDesignMode; }
        }

        /// <summary>Asks the main window to show the help topic of the map id for the given window.</summary>
        protected void ShowOurHelp(int hwnd, int mapId)
        {
            PAWHelp.ShowOurHelp(hwnd, mapId);
        }

        /// <summary>
        /// The advisor's saved-tips icon (top right; the derived window's designer code places
        /// it), made and added to the window on first use.
        /// </summary>
        protected UserControl m_advisorNotificationIcon
        {
            get
            {
                if (m_advisorIcon == null)
                {
                    m_advisorIcon = new UserControl();
                    m_advisorIcon.Name = "m_advisorNotificationIcon";
                    m_advisorIcon.Size = new Size(16, 16);
                    m_advisorIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    m_advisorIcon.Visible = false;
                    Controls.Add(m_advisorIcon);
                }
                return m_advisorIcon;
            }
        }
    }
}
