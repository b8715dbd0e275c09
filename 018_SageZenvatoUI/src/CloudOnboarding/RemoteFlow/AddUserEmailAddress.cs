using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.CloudOnboarding.RemoteFlow
{
    /// <summary>
    /// Asks for the email addresses of the users who have none, so they can reach the shared
    /// company remotely. Each address entered and valid is set on its user, and the user handed
    /// to the subscriber of TriggerSaveUser (Users and Roles saves it); the result is Yes when at
    /// least one address was added.
    /// </summary>
    public class AddUserEmailAddress : ZenvatoDialog
    {
        public delegate void SaveUserHandler(User user);

        public static event SaveUserHandler TriggerSaveUser;

        private readonly List<User> m_users;
        private readonly List<TextBox> m_emailTexts = new List<TextBox>();

        public AddUserEmailAddress(List<User> usersWithoutEmail)
        {
            m_users = usersWithoutEmail;
            Text = "Add Email Addresses";
            int top = 12;
            Controls.Add(new Label { Text = "Enter the email address of each user who will use the company remotely.", Bounds = new Rectangle(12, top, 396, 20) });
            top += 28;
            foreach (User user in usersWithoutEmail)
            {
                Controls.Add(new Label { Text = user.Name, Bounds = new Rectangle(12, top + 3, 150, 20) });
                var box = new TextBox { Bounds = new Rectangle(166, top, 242, 22) };
                m_emailTexts.Add(box);
                Controls.Add(box);
                top += 28;
            }
            var save = new Button { Text = "Save", Bounds = new Rectangle(252, top + 8, 75, 25) };
            save.Click += (s, e) => Save();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(333, top + 8, 75, 25) };
            Controls.Add(save);
            Controls.Add(cancel);
            AcceptButton = save;
            CancelButton = cancel;
            ClientSize = new Size(420, top + 45);
        }

        private void Save()
        {
            bool added = false;
            for (int i = 0; i < m_users.Count; i++)
            {
                string email = m_emailTexts[i].Text.Trim();
                if (email.Length == 0) continue;
                if (!CloudConnect.ValidateChosenCloudId(m_users[i].Name, email)) return;
                m_users[i].Email = email;
                TriggerSaveUser?.Invoke(m_users[i]);
                added = true;
            }
            DialogResult = added ? DialogResult.Yes : DialogResult.Cancel;
        }
    }
}
