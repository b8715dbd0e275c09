using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.CloudOnboarding.MigrationComponents
{
    /// <summary>What the user chose for one cloud ID of a shared company.</summary>
    public enum SELECTED_OPTION_TYPE
    {
        None,
        User,
        Create,
        Remove,
    }

    /// <summary>
    /// One row per cloud ID with access to the shared company: match it to a user without a
    /// cloud ID, create a new user for it, or remove its access. SelectedOptionList gives, in the
    /// order of the cloud IDs, the choice and the chosen user's UserID.
    /// </summary>
    public class UserCardListPanel : FlowLayoutPanel
    {
        private const string CREATE = "Create a new user";
        private const string REMOVE = "Remove access";
        private readonly List<ComboBox> m_Choices = new List<ComboBox>();

        public UserCardListPanel()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        public void AddUsers(string currentCloudId, List<string> cloudIds, List<User> users)
        {
            Controls.Clear();
            m_Choices.Clear();
            Controls.Add(new Label { Text = currentCloudId + " (you)", AutoSize = true });
            foreach (string cloudId in cloudIds)
            {
                var card = new Panel { Width = Width - 25, Height = 30 };
                card.Controls.Add(new Label { Text = cloudId, Bounds = new System.Drawing.Rectangle(0, 5, 250, 20) });
                var choice = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new System.Drawing.Rectangle(260, 2, 250, 24) };
                choice.Items.AddRange(users.Select(u => (object)u.UserID).ToArray());
                choice.Items.Add(CREATE);
                choice.Items.Add(REMOVE);
                card.Controls.Add(choice);
                m_Choices.Add(choice);
                Controls.Add(card);
            }
        }

        public List<Tuple<SELECTED_OPTION_TYPE, string>> SelectedOptionList
        {
            get
            {
                return m_Choices.Select(c =>
                {
                    string text = c.SelectedItem as string;
                    if (text == null) return Tuple.Create(SELECTED_OPTION_TYPE.None, (string)null);
                    if (text == CREATE) return Tuple.Create(SELECTED_OPTION_TYPE.Create, (string)null);
                    if (text == REMOVE) return Tuple.Create(SELECTED_OPTION_TYPE.Remove, (string)null);
                    return Tuple.Create(SELECTED_OPTION_TYPE.User, text);
                }).ToList();
            }
        }
    }

    /// <summary>Asks to confirm removing the access of the listed cloud IDs.</summary>
    public class MigrationConfirmationMessage : ZenvatoDialog
    {
        public MigrationConfirmationMessage(List<string> cloudIdsForRemove)
        {
            Text = "Sage 50";
            ClientSize = new System.Drawing.Size(420, 160);
            Controls.Add(new Label
            {
                Text = "These users will no longer have access to this company:\n" + string.Join("\n", cloudIdsForRemove),
                Bounds = new System.Drawing.Rectangle(12, 12, 396, 100),
            });
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(252, 125, 75, 25) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new System.Drawing.Rectangle(333, 125, 75, 25) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
