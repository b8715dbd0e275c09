using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.Collaboration;
using Sage.Collaboration.Common;

namespace Sage.Zenvato.UI.SageDrive
{
    /// <summary>
    /// Warns that a company shared before will be replaced by this copy for every remote user
    /// (forceRebase) before sharing starts again; OK goes on.
    /// </summary>
    public class ForceRebaseWarning : ZenvatoDialog
    {
        public ForceRebaseWarning(bool forceRebase)
        {
            Text = "Zenvato";
            ClientSize = new System.Drawing.Size(420, 140);
            Controls.Add(new Label
            {
                Text = forceRebase
                    ? "This company was shared before. Sharing it again replaces the shared copy with this one for all remote users."
                    : "The shared copy of this company will be updated from this one.",
                Bounds = new System.Drawing.Rectangle(12, 12, 396, 80),
            });
            var ok = new Button { Text = "Continue", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(252, 105, 75, 25) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new System.Drawing.Rectangle(333, 105, 75, 25) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    public static partial class RebaseController
    {
        /// <summary>Marks the restored shared copy as the base every client rebuilds from.</summary>
        public static void ForceRebaseFromAnyClient()
        {
            CollaborationUtil.Instance.RebaseSuccessful();
        }
    }

    /// <summary>
    /// Resumes the sharing of a paused company while showing that it works; with
    /// showSuccessMessage the user is told when it is done.
    /// </summary>
    public class ResumeRebaseUploadProgress : ZenvatoDialog
    {
        private readonly bool m_ShowSuccessMessage;

        public ResumeRebaseUploadProgress(bool showSuccessMessage)
        {
            m_ShowSuccessMessage = showSuccessMessage;
            Text = "Zenvato";
            ControlBox = false;
            ClientSize = new System.Drawing.Size(360, 80);
            Controls.Add(new Label { Text = "Resuming sharing...", Bounds = new System.Drawing.Rectangle(12, 12, 336, 20) });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Bounds = new System.Drawing.Rectangle(12, 40, 336, 20) });
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ReturnValue result = await Task.Run(() => CollaborationUtil.Instance.ResumeSharing());
            if (result == ReturnValue.Success)
            {
                DialogResult = DialogResult.OK;
                if (m_ShowSuccessMessage)
                {
                    MessageBox.Show(this, "Sharing has resumed.", "Zenvato", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show(this, "Sharing could not be resumed (" + result + ").", "Zenvato", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }
    }
}
