using System.Windows.Forms;

namespace Sage.Zenvato.UI.Users.UserControls
{
    /// <summary>
    /// The "share this company" switch of Users and Roles. Turning it on asks the subscriber of
    /// TriggerShareClicked first (the user list checks the company can be shared); a false answer
    /// leaves it off. EnableCollaboration is what the list applies when it closes.
    /// </summary>
    public class CloudCollaborationUserControl : UserControl
    {
        public delegate bool ShareClickedStatus();

        /// <summary>Static, like the paused control's event: heard from any instance.</summary>
        public static event ShareClickedStatus TriggerShareClicked;

        private readonly CheckBox m_shareCheckBox = new CheckBox();
        private bool m_setting;

        public CloudCollaborationUserControl()
        {
            m_shareCheckBox.Text = "Share this company with remote users";
            m_shareCheckBox.AutoSize = true;
            m_shareCheckBox.Location = new System.Drawing.Point(10, 20);
            m_shareCheckBox.CheckedChanged += ShareCheckBox_CheckedChanged;
            Controls.Add(m_shareCheckBox);
        }

        public bool EnableCollaboration
        {
            get { return m_shareCheckBox.Checked; }
            set
            {
                m_setting = true;
                m_shareCheckBox.Checked = value;
                m_setting = false;
            }
        }

        private void ShareCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_setting || !m_shareCheckBox.Checked) return;
            if (TriggerShareClicked != null && !TriggerShareClicked())
            {
                EnableCollaboration = false;
            }
        }
    }
}
