using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI
{
    // The one-time message with its own caption whose text holds links (hot spots): a click on one
    // goes to the caller's handler (093's employee window opens the link's page).
    public static partial class OneTimeMessage
    {
        public static DialogResult Show(IWin32Window owner, string messageName, string message, int helpId, MessageBoxIcon icon,
                                        OneTimeMessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, string caption,
                                        HotSpotEventHandler hotSpotHandler)
        {
            using (var preferences = new MachineUserPreferences(PreferenceGroup.OneTimeMessage, RegistryOpenMode.Read))
            {
                int kept = preferences.GetValue(messageName, 0);
                if (kept != 0)
                    return (DialogResult)kept;
            }

            DialogResult[] answers = Buttons(buttons);
            using (var form = new Form
            {
                Text = caption,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterParent,
                ClientSize = new Size(420, 150),
                Name = "OneTimeMessage",
            })
            {
                var text = new ZenvatoLabel { Text = message, Bounds = new Rectangle(12, 12, 396, 70), Name = "m_labelMessage" };
                if (hotSpotHandler != null)
                    text.HotSpotClicked += hotSpotHandler;
                var check = new CheckBox { Text = ResourceManager.Instance.GetString("OneTimeMessage.DoNotShowAgain"), Bounds = new Rectangle(12, 86, 396, 20), Name = "m_checkDoNotShow" };
                form.Controls.Add(text);
                form.Controls.Add(check);
                for (int i = 0; i < answers.Length; i++)
                {
                    var button = new Button
                    {
                        Text = answers[i].ToString(),
                        DialogResult = answers[i],
                        Bounds = new Rectangle(form.ClientSize.Width - (answers.Length - i) * 86, 114, 80, 26),
                        Name = "m_button" + answers[i],
                    };
                    form.Controls.Add(button);
                    if (i == (int)defaultButton / 0x100)
                        form.AcceptButton = button;
                }
                DialogResult result = form.ShowDialog(owner);
                if (check.Checked)
                {
                    using (var preferences = new MachineUserPreferences(PreferenceGroup.OneTimeMessage, RegistryOpenMode.Write))
                        preferences.SetValue(messageName, (int)result);
                }
                return result;
            }
        }
    }
}
