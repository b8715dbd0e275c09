using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Framework.EFT
{
    public abstract partial class EFTMessageBox
    {
        // Kept referenced for as long as a box may call back.
        private static readonly MsgBoxCallback helpCallback = HelpCallback;

        /// <summary>
        /// Shows the box: on Windows through MessageBoxIndirect, with the Help button calling back
        /// with the message number as the help context id; elsewhere as a Windows Forms message box
        /// (without the Help button).
        /// </summary>
        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons, MessageBoxDefaultButton defaultButton,
                                        MessageBoxOptions options, ModalFlags modalFlags, string caption)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                MSGBOXPARAMS parameters = new MSGBOXPARAMS();
                parameters.cbSize = (uint)Marshal.SizeOf(typeof(MSGBOXPARAMS));
                parameters.hwndOwner = owner == null ? IntPtr.Zero : owner.Handle;
                parameters.lpszText = text;
                parameters.lpszCaption = caption;
                parameters.dwStyle = (uint)buttons | (uint)icon | (uint)defaultButton | (uint)options | (uint)modalFlags;
                parameters.dwContextHelpId = new IntPtr(messageNumber);
                parameters.lpfnMsgBoxCallback = helpCallback;
                return (DialogResult)MessageBoxIndirect(ref parameters);
            }
            return MessageBox.Show(owner, text, caption, (MessageBoxButtons)(buttons & ~MessageBoxExButtons.Help), icon, defaultButton, options);
        }
    }
}
