using System.Drawing;
using System.Windows.Forms;

namespace Sage.Framework.EFT.Client
{
    /// <summary>
    /// The merchant account step of the payment set-up: the company details for a new account
    /// application, "Create account" (applies through the transaction and shows the new
    /// credentials), "I have an account" (enter and validate an existing id and key), and Back.
    /// UserAction says how the step ended; MerchantId and MerchantKey hold the account used.
    /// </summary>
    public class CreateMerchantAccountDialog2 : Form
    {
        public enum UserActions
        {
            Back,
            Next
        }

        private readonly CreateMerchantAccountTransaction transaction;
        private readonly TextBox[] boxes = new TextBox[10];

        public CreateMerchantAccountDialog2(CreateMerchantAccountTransaction transaction)
        {
            this.transaction = transaction;
            Text = StringResources.Default_MessageBox_Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 390);
            string[] labels = { "Company name", "Address", "City", "State", "ZIP code", "Country", "Contact name", "Telephone", "E-mail address", "Fax" };
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(10, 14 + i * 32), AutoSize = true });
                boxes[i] = new TextBox();
                boxes[i].SetBounds(130, 10 + i * 32, 270, 24);
                Controls.Add(boxes[i]);
            }
            AddButton("< Back", 10, delegate { Finish(UserActions.Back); });
            AddButton("I have an account", 100, delegate { UseExistingAccount(); });
            AddButton("Create account", 230, delegate { CreateAccount(); });
            Button cancel = AddButton("Cancel", 330, null);
            cancel.DialogResult = DialogResult.Cancel;
            CancelButton = cancel;
        }

        public UserActions UserAction { get; private set; }

        public string MerchantId { get; private set; }

        public string MerchantKey { get; private set; }

        public bool NewAccountCreated { get; private set; }

        public string CompanyName { get { return boxes[0].Text; } set { boxes[0].Text = value; } }
        public string CompanyAddress { get { return boxes[1].Text; } set { boxes[1].Text = value; } }
        public string CompanyCity { get { return boxes[2].Text; } set { boxes[2].Text = value; } }
        public string CompanyState { get { return boxes[3].Text; } set { boxes[3].Text = value; } }
        public string CompanyZip { get { return boxes[4].Text; } set { boxes[4].Text = value; } }
        public string CompanyCountry { get { return boxes[5].Text; } set { boxes[5].Text = value; } }
        public string ContactName { get { return boxes[6].Text; } set { boxes[6].Text = value; } }
        public string CompanyTelephone { get { return boxes[7].Text; } set { boxes[7].Text = value; } }
        public string CompanyEmailAddress { get { return boxes[8].Text; } set { boxes[8].Text = value; } }
        public string CompanyFax { get { return boxes[9].Text; } set { boxes[9].Text = value; } }

        private Button AddButton(string text, int x, System.EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, 345), AutoSize = true };
            if (click != null)
            {
                button.Click += click;
            }
            Controls.Add(button);
            return button;
        }

        private void CreateAccount()
        {
            string id, key;
            if (transaction.CreateMerchantAccount(this, out id, out key))
            {
                MerchantId = id;
                MerchantKey = key;
                NewAccountCreated = true;
                Finish(UserActions.Next);
            }
        }

        private void UseExistingAccount()
        {
            string id, key;
            if (transaction.EnterMerchantAccount(out id, out key) && transaction.ValidateMerchantAccount(id, key))
            {
                MerchantId = id;
                MerchantKey = key;
                Finish(UserActions.Next);
            }
        }

        private void Finish(UserActions action)
        {
            UserAction = action;
            DialogResult = DialogResult.OK;
        }
    }
}
