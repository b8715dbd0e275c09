using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>A message with OK and Cancel, for the sharing steps of Users and Roles.</summary>
    public class SharingMessage : ZenvatoDialog
    {
        protected SharingMessage(string title, string message)
        {
            Text = title;
            ClientSize = new Size(420, 140);
            Controls.Add(new Label { Text = message, Bounds = new Rectangle(12, 12, 396, 80) });
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(252, 105, 75, 25) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(333, 105, 75, 25) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    /// <summary>Tells that sharing the company first uploads it, which takes a while; OK goes on.</summary>
    public class AttentionDelayCompanyShare : SharingMessage
    {
        public AttentionDelayCompanyShare()
            : base("Share Company", "Sharing this company uploads a copy of it to the cloud. This can take a while, and other users can't open the company until it is done.")
        {
        }
    }

    /// <summary>Tells that users without an email address can't reach the shared company; OK goes on to add them.</summary>
    public class UsersNeedSageIDWarning : SharingMessage
    {
        public UsersNeedSageIDWarning()
            : base("Share Company", "Some users have no email address. They can't use the shared company until they have one. Add their email addresses now?")
        {
        }
    }
}
