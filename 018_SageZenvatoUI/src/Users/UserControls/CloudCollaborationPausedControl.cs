/*
 * Shows resume and stop links for a paused shared company and reports each click through a static
 * event, passing true for resume and false for stop.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Users.UserControls
{
    public partial class CloudCollaborationPausedControl : UserControl
    {
        public delegate void StopResumeShareClickedStatus(bool share);
        /// <summary>
        /// Static, so subscribers receive clicks from every instance of this control.
        /// </summary>
        public static event StopResumeShareClickedStatus? TriggerStopResumeClicked;
        public CloudCollaborationPausedControl()
        {
            InitializeComponent();
        }

        private void ResumeShareLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TriggerStopResumeClicked!(true);
        }

        private void StopShareLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            TriggerStopResumeClicked!(false);
        }
    }
}
