using System.Windows.Forms;
using Sage.Collaboration;

namespace Sage.Zenvato.UI.CloudOnboarding.SetupWizard
{
    /// <summary>
    /// Tells the user that the Sage ID just signed in has no access to this shared company, so
    /// the sign-in is asked again.
    /// </summary>
    public class SageIdNotAssociatedWithTheCompany : ZenvatoDialog
    {
        public SageIdNotAssociatedWithTheCompany()
        {
            Text = "Sage 50";
            ClientSize = new System.Drawing.Size(420, 130);
            var message = new Label
            {
                Text = "The Sage ID " + CollaborationUtil.Instance.LastUserLogin + " is not associated with this company. Sign in with a Sage ID that has access to it.",
                Bounds = new System.Drawing.Rectangle(12, 12, 396, 70),
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(333, 95, 75, 25) };
            Controls.Add(message);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
