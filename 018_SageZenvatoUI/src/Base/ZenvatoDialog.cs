using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The base of the program's dialogs: a fixed dialog frame, centred on its owner, that carries the
    /// advisor notification icon (top right; the derived dialog's designer code places it).
    /// </summary>
    public class ZenvatoDialog : BaseZenvatoForm
    {
        /// <summary>
        /// The advisor's saved-tips icon. Typed as a UserControl while Controls.AdvisorNotificationIcon
        /// stays out of the build (the business layer's advisor model is missing); the icon is
        /// hidden, as AdvisorNotificationIcon is while the window has no saved tips.
        /// </summary>
        protected UserControl m_advisorNotificationIcon;

        public ZenvatoDialog()
        {
            m_advisorNotificationIcon = new UserControl();
            m_advisorNotificationIcon.Name = "m_advisorNotificationIcon";
            m_advisorNotificationIcon.Size = new Size(16, 16);
            m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_advisorNotificationIcon.Visible = false;
            Controls.Add(m_advisorNotificationIcon);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }
    }
}
