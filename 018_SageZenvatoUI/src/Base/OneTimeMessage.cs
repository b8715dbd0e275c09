using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// A message the user may turn off: it shows with "Do not show this message again"; once that is
    /// checked, the answer given is kept under the message's name (the one-time-message preferences)
    /// and returned from then on without showing. A message with its own caption may hold links (hot
    /// spots): a click on one goes to the caller's handler (093's employee window opens the link's page).
    /// </summary>
    public static partial class OneTimeMessage
    {
        public static DialogResult Show(IWin32Window owner, string messageName, string message, int helpId, MessageBoxIcon icon)
        {
            return Show(owner, messageName, message, helpId, icon, OneTimeMessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string messageName, string message, int helpId, MessageBoxIcon icon,
                                        OneTimeMessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, messageName, message, helpId, icon, buttons, defaultButton,
                        ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), null);
        }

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

            bool dontShowAgain;
            DialogResult result = ShowDialog(owner, message, icon, Buttons(buttons), defaultButton, caption, hotSpotHandler, out dontShowAgain);
            if (dontShowAgain)
            {
                using (var preferences = new MachineUserPreferences(PreferenceGroup.OneTimeMessage, RegistryOpenMode.Write))
                    preferences.SetValue(messageName, (int)result);
            }
            return result;
        }

        private static DialogResult[] Buttons(OneTimeMessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case OneTimeMessageBoxButtons.OKCancel:
                case OneTimeMessageBoxButtons.CopyToClipboardOKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };
                case OneTimeMessageBoxButtons.YesNo:
                case OneTimeMessageBoxButtons.CopyToClipboardYesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };
                case OneTimeMessageBoxButtons.YesNoCancel:
                case OneTimeMessageBoxButtons.CopyToClipboardYesNoCancel:
                    return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case OneTimeMessageBoxButtons.RetryCancel:
                case OneTimeMessageBoxButtons.CopyToClipboardRetryCancel:
                    return new[] { DialogResult.Retry, DialogResult.Cancel };
                case OneTimeMessageBoxButtons.AbortRetryIgnore:
                case OneTimeMessageBoxButtons.CopyToClipboardAbortRetryIgnore:
                    return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default:
                    return new[] { DialogResult.OK };
            }
        }

        private static DialogResult ShowDialog(IWin32Window owner, string message, MessageBoxIcon icon, DialogResult[] answers,
                                               MessageBoxDefaultButton defaultButton, string caption, HotSpotEventHandler hotSpotHandler,
                                               out bool dontShowAgain)
        {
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
                Control text;
                if (hotSpotHandler == null)
                    text = new Label { Text = message, Bounds = new Rectangle(12, 12, 396, 70), Name = "m_labelMessage" };
                else
                {
                    var links = new ZenvatoLabel { Text = message, Bounds = new Rectangle(12, 12, 396, 70), Name = "m_labelMessage" };
                    links.HotSpotClicked += hotSpotHandler;
                    text = links;
                }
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
                dontShowAgain = check.Checked;
                return result;
            }
        }
    }
}
