using System.Drawing;
using System.Windows.Forms;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// Shows a merchant id and key (after an account was created), or, made empty, lets the user
    /// enter the id and key of an existing account; MerchantId and MerchantKey keep the values after
    /// the box is closed.
    /// </summary>
    internal class MerchantAccountInfoDialog : Form
    {
        private readonly TextBox idBox = new TextBox();
        private readonly TextBox keyBox = new TextBox();

        public string MerchantId { get; private set; }

        public string MerchantKey { get; private set; }

        public MerchantAccountInfoDialog() : this(string.Empty, string.Empty)
        {
        }

        public MerchantAccountInfoDialog(string merchantId, string merchantKey)
        {
            MerchantId = merchantId;
            MerchantKey = merchantKey;
            Text = StringResources.Default_MessageBox_Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 130);
            bool readOnly = !string.IsNullOrEmpty(merchantId);
            idBox.Text = merchantId;
            keyBox.Text = merchantKey;
            idBox.ReadOnly = keyBox.ReadOnly = readOnly;
            Controls.Add(new Label { Text = "Merchant ID", Location = new Point(10, 14), AutoSize = true });
            Controls.Add(new Label { Text = "Merchant Key", Location = new Point(10, 46), AutoSize = true });
            idBox.SetBounds(110, 10, 230, 24);
            keyBox.SetBounds(110, 42, 230, 24);
            Controls.Add(idBox);
            Controls.Add(keyBox);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(180, 90) };
            Controls.Add(ok);
            AcceptButton = ok;
            if (!readOnly)
            {
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(265, 90) };
                Controls.Add(cancel);
                CancelButton = cancel;
            }
            FormClosed += delegate
            {
                MerchantId = idBox.Text.Trim();
                MerchantKey = keyBox.Text.Trim();
            };
        }
    }
}
