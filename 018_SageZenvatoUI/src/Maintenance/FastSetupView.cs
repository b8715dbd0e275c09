using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Maintenance
{
    /// <summary>
    /// What a quick setup of a record asks for besides its ID and description (a list to choose from,
    /// e.g. an account's type) and how it saves the new record.
    /// </summary>
    public abstract class BaseFastSetupStrategy
    {
        public abstract string Title { get; }

        /// <summary>The values of the record's one choice (shown in a list), or null for none.</summary>
        public abstract object[] Choices { get; }

        /// <summary>Saves the new record; false when it could not be saved.</summary>
        public abstract bool Create(string id, string description, object choice);
    }

    /// <summary>
    /// The quick setup of a record a user typed an unknown ID for (093's payroll GL account pages):
    /// shows the ID, asks for its description (and the strategy's choice) and saves it on OK.
    /// </summary>
    public class FastSetupView : Form
    {
        private readonly TextBox m_description = new TextBox();
        private readonly ComboBox m_choice = new ComboBox();

        private FastSetupView(BaseFastSetupStrategy strategy, string id)
        {
            Text = strategy.Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(340, 130);

            Label idLabel = new Label { Text = id, Location = new Point(12, 12), AutoSize = true };
            m_description.Location = new Point(12, 36);
            m_description.Width = 316;
            m_choice.Location = new Point(12, 64);
            m_choice.Width = 316;
            m_choice.DropDownStyle = ComboBoxStyle.DropDownList;
            if (strategy.Choices != null)
            {
                m_choice.Items.AddRange(strategy.Choices);
                m_choice.SelectedIndex = 0;
            }
            else
                m_choice.Visible = false;

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(172, 96) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(253, 96) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { idLabel, m_description, m_choice, ok, cancel });
        }

        /// <summary>Asks for the new record of that ID and saves it; true when it was saved.</summary>
        public static bool Execute(Form owner, BaseFastSetupStrategy strategy, string id)
        {
            using (FastSetupView view = new FastSetupView(strategy, id))
            {
                if (view.ShowDialog(owner) != DialogResult.OK)
                    return false;
                return strategy.Create(id, view.m_description.Text, view.m_choice.SelectedItem);
            }
        }
    }
}

namespace Sage.Zenvato.UI.Maintenance.Account
{
    /// <summary>The quick setup of a GL account: its ID, description and type.</summary>
    public class AccountFastSetupStrategy : BaseFastSetupStrategy
    {
        public override string Title
        {
            get { return "Account"; }
        }

        public override object[] Choices
        {
            get
            {
                Array types = Enum.GetValues(typeof(Sage.Zenvato.DataTypes.AccountType));
                object[] choices = new object[types.Length];
                types.CopyTo(choices, 0);
                return choices;
            }
        }

        public override bool Create(string id, string description, object choice)
        {
            Sage.Zenvato.BusinessLogic.Account account = new Sage.Zenvato.BusinessLogic.Account();
            account.ID = id;
            account.Description = description;
            account.Type = (Sage.Zenvato.DataTypes.AccountType)choice;
            account.Save();
            return Sage.Zenvato.BusinessLogic.Account.DoesAccountExist(id);
        }
    }
}
