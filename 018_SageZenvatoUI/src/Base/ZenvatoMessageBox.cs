using System;
using System.Windows.Forms;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The program's message box. A message number (helpId) names the text in the string resources (and is the
    /// help id of the box); a box given its own text keeps the number as help id only (0: no help).
    /// The Help flag of the buttons adds a Help button. Subscribers of OverrideZenvatoMsgBoxEvent may
    /// replace the text before it is shown.
    /// </summary>
    public partial class ZenvatoMessageBox
    {
        public const long NO_HELP_ID = 0;

        protected ZenvatoMessageBox()
        {
        }

        internal static string DefaultCaption
        {
            get { return ResourceManager.Instance.GetString("MessageBoxDefaultCaption") ?? Application.ProductName; }
        }

        public static DialogResult Show(IWin32Window owner, long helpId)
        {
            return Show(owner, helpId, MessageBoxIcon.None, MessageBoxExButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, MessageBoxIcon icon)
        {
            return Show(owner, helpId, icon, MessageBoxExButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, MessageBoxIcon icon, MessageBoxExButtons buttons)
        {
            return Show(owner, helpId, icon, buttons, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, MessageBoxIcon icon, MessageBoxExButtons buttons,
                                        MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, helpId, ResourceManager.Instance.GetString(helpId.ToString()), icon, buttons, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, string text)
        {
            return Show(owner, helpId, text, MessageBoxIcon.None, MessageBoxExButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, string text, MessageBoxIcon icon)
        {
            return Show(owner, helpId, text, icon, MessageBoxExButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, string text, MessageBoxIcon icon, MessageBoxExButtons buttons)
        {
            return Show(owner, helpId, text, icon, buttons, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, string text, MessageBoxIcon icon, MessageBoxExButtons buttons,
                                        MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, helpId, text, DefaultCaption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, string text, string caption, MessageBoxExButtons buttons)
        {
            return Show(owner, helpId, text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, string text, string caption, MessageBoxExButtons buttons,
                                        MessageBoxIcon icon)
        {
            return Show(owner, helpId, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, long helpId, string text, string caption, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons)
        {
            return Show(owner, helpId, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string caption, string text, MessageBoxIcon icon, MessageBoxExButtons buttons)
        {
            return Show(owner, NO_HELP_ID, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows the box. The button choice is the low bits of the buttons (the WinForms values); the
        /// Help flag shows the Help button, which brings up help for the message number on the owner.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, long helpId, string text, string caption, MessageBoxExButtons buttons,
                                        MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            bool showHelp = (buttons & MessageBoxExButtons.Help) == MessageBoxExButtons.Help;
            text = OverrideZenvatoMsgBoxEvent.Apply(owner, text ?? string.Empty, ref showHelp);
            var choice = (MessageBoxButtons)((int)buttons & 0x0F);
            // 0x100 (the native box's second-button default, as in NoYes) makes the second button
            // the default.
            if (((int)buttons & 0x100) != 0)
                defaultButton = MessageBoxDefaultButton.Button2;
            if (showHelp)
                return MessageBox.Show(owner, text, caption ?? DefaultCaption, choice, icon, defaultButton, 0, string.Empty, HelpNavigator.TopicId, helpId.ToString());
            return MessageBox.Show(owner, text, caption ?? DefaultCaption, choice, icon, defaultButton);
        }
    }

    /// <summary>
    /// The message box for errors: the same box, its Help button leading to the error's help topic.
    /// </summary>
    public class ZenvatoErrorBox : ZenvatoMessageBox
    {
        protected ZenvatoErrorBox()
        {
        }
    }
}
