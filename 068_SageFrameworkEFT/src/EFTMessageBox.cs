/*
 * Shows message boxes whose text comes from a numbered string resource or from the caller, with
 * fixed defaults for anything the caller leaves out. Each Show overload fills its missing
 * arguments from the private default properties and forwards to a fuller overload. The chain ends
 * at the one taking owner, number, text, icon, buttons, default button, options, modal flags and
 * caption. The structs and the MessageBoxIndirect import mirror the Win32 MSGBOXPARAMS and
 * HELPINFO layouts. HelpCallback matches MsgBoxCallback and, given a HELPINFO pointer, opens the
 * help topic for its context id.
 */
using Sage.Framework.EFT.Help;
using Sage.Framework.EFT.Interfaces;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Sage.Framework.EFT
{
    public abstract partial class EFTMessageBox
    {
        /// <summary>
        /// Matches the native POINT: two 32-bit ints in this order, laid out sequentially as C#
        /// structs are by default.
        /// </summary>
        public struct POINT
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// Field order and types follow the native HELPINFO so Marshal.PtrToStructure can copy it
        /// from the pointer a help callback receives.
        /// </summary>
        public struct HELPINFO
        {
            public uint cbSize;             /* size in bytes of this struct */
            public int iContextType;           /* either HELPINFO_WINDOW or HELPINFO_MENUITEM */
            public int iCtrlId;                /* control Id or a positive menu item Id */
            public IntPtr hItemHandle;            /* hWnd of control or hMenu */
            public int dwContextId;            /* context Id for this item */
            public POINT MousePos;          /* mouse cursor position in screen coordinates */

            /// <summary>
            /// Copies the native structure at lParam into a managed HELPINFO; lParam must point to
            /// a valid HELPINFO.
            /// </summary>
            public static HELPINFO UnmarshalFrom(IntPtr lParam)
            {
                return (HELPINFO)Marshal.PtrToStructure(lParam, typeof(HELPINFO));
            }
        }

        /// <summary>
        /// Shape of the native help callback, which receives a pointer to a HELPINFO.
        /// </summary>
        public delegate void MsgBoxCallback(IntPtr lpHelpInfo);

        /// <summary>
        /// Managed form of the Unicode MSGBOXPARAMS. Win32 requires cbSize to hold the struct's
        /// marshaled size before the call, and the LPWStr strings are passed as UTF-16 to match the
        /// wide entry point.
        /// </summary>
        public struct MSGBOXPARAMS
        {
            public uint cbSize;
            public IntPtr hwndOwner;
            public IntPtr hInstance;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszText;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszCaption;
            public uint dwStyle;
            public IntPtr lpszIcon;
            /// <summary>
            /// Win32 hands this id to the help callback as the HELPINFO context id, which
            /// HelpCallback reads.
            /// </summary>
            public IntPtr dwContextHelpId;
            /// <summary>
            /// Marshaled as a function pointer. The delegate has to stay referenced while the box
            /// is open, as the native pointer alone does not keep it from being collected.
            /// </summary>
            public MsgBoxCallback lpfnMsgBoxCallback;
            public uint dwLanguageId;
        }


        /// <summary>
        /// CharSet.Unicode binds the call to MessageBoxIndirectW; the return value is the id of the
        /// button pressed, or zero on failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int MessageBoxIndirect(ref MSGBOXPARAMS msgboxParams);

        /// <summary>
        /// Private, and the class is abstract, so no instance can be created; only the static
        /// members are usable.
        /// </summary>
        private EFTMessageBox()
        {
        }

        private static MessageBoxExButtons DefaultMessageBoxButtons
        {
            get { return MessageBoxExButtons.OK; }
        }

        private static ModalFlags DefaultModalFlags
        {
            get { return ModalFlags.Application; }
        }

        private static MessageBoxIcon DefaultMessageBoxIcon
        {
            get { return MessageBoxIcon.None; }
        }

        private static MessageBoxDefaultButton DefaultMessageBoxDefaultButton
        {
            get { return MessageBoxDefaultButton.Button1; }
        }

        private static MessageBoxOptions DefaultMessageBoxOptions
        {
            // Zero means no MessageBoxOptions flags are set.
            get { return 0; }
        }

        private static string DefaultCaption
        {
            get { return "Sage 50 Accounting"; }
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber)
        {
            return Show(owner, messageNumber, DefaultMessageBoxIcon, DefaultMessageBoxButtons,
                        DefaultMessageBoxDefaultButton, DefaultMessageBoxOptions, DefaultModalFlags, DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, MessageBoxIcon icon)
        {
            return Show(owner, messageNumber, icon, DefaultMessageBoxButtons, DefaultMessageBoxDefaultButton,
                        DefaultMessageBoxOptions, DefaultModalFlags, DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, MessageBoxIcon icon, MessageBoxExButtons buttons)
        {
            return Show(owner, messageNumber, icon, buttons, DefaultMessageBoxDefaultButton, DefaultMessageBoxOptions,
                        DefaultModalFlags, DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, messageNumber, icon, buttons, defaultButton, DefaultMessageBoxOptions, DefaultModalFlags,
                        DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons, MessageBoxDefaultButton defaultButton,
                                        MessageBoxOptions options)
        {
            return Show(owner, messageNumber, icon, buttons, defaultButton, options, DefaultModalFlags, DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons, MessageBoxDefaultButton defaultButton,
                                        MessageBoxOptions options, ModalFlags modalFlags)
        {
            return Show(owner, messageNumber, icon, buttons, defaultButton, options, modalFlags, DefaultCaption);
        }

        /// <summary>
        /// The message number's decimal string is used as the resource name.
        /// ResourceManager.GetString returns null when no such resource exists, and that null is
        /// passed on as the text.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons, MessageBoxDefaultButton defaultButton,
                                        MessageBoxOptions options, ModalFlags modalFlags, string caption)
        {
            string text = StringResources.ResourceManager.GetString(messageNumber.ToString());

            return Show(owner, messageNumber, text, icon, buttons,
                        defaultButton, options, modalFlags, caption);
        }

        /// <summary>
        /// Text overloads skip the resource lookup, but messageNumber is still carried through to
        /// the final overload.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text)
        {
            return Show(owner, messageNumber, text, DefaultMessageBoxIcon, DefaultMessageBoxButtons,
                        DefaultMessageBoxDefaultButton, DefaultMessageBoxOptions, DefaultModalFlags, DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text, MessageBoxIcon icon)
        {
            return Show(owner, messageNumber, text, icon, DefaultMessageBoxButtons, DefaultMessageBoxDefaultButton,
                        DefaultMessageBoxOptions, DefaultModalFlags, DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons)
        {
            return Show(owner, messageNumber, text, icon, buttons, DefaultMessageBoxDefaultButton,
                        DefaultMessageBoxOptions, DefaultModalFlags, DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, messageNumber, text, icon, buttons, defaultButton, DefaultMessageBoxOptions,
                        DefaultModalFlags, DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons, MessageBoxDefaultButton defaultButton,
                                        MessageBoxOptions options)
        {
            return Show(owner, messageNumber, text, icon, buttons, defaultButton, options, DefaultModalFlags,
                        DefaultCaption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text, MessageBoxIcon icon,
                                        MessageBoxExButtons buttons, MessageBoxDefaultButton defaultButton,
                                        MessageBoxOptions options, ModalFlags modalFlags)
        {
            return Show(owner, messageNumber, text, icon, buttons, defaultButton, options, modalFlags, DefaultCaption);
        }

        /// <summary>
        /// These two take a caption string before buttons, so a call with a string in fourth
        /// position binds here rather than to the icon overloads. The icon, if given, comes last.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text, string caption,
                                        MessageBoxExButtons buttons)
        {
            return Show(owner, messageNumber, text, DefaultMessageBoxIcon, buttons, DefaultMessageBoxDefaultButton,
                        DefaultMessageBoxOptions, DefaultModalFlags, caption);
        }

        public static DialogResult Show(IWin32Window owner, Int64 messageNumber, string text, string caption,
                                        MessageBoxExButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, messageNumber, text, icon, buttons, DefaultMessageBoxDefaultButton,
                        DefaultMessageBoxOptions, DefaultModalFlags, caption);
        }

        private static void HelpCallback(IntPtr helpInfoPtr)
        {
            // get the context id of the control 
            var helpInfo = HELPINFO.UnmarshalFrom(helpInfoPtr);
            // Casting an int to an enum does not fail, so an id with no matching EFTMessageHelpIds
            // member is passed on as an unnamed value.
            int contextId = helpInfo.dwContextId;
            // A new help object is created through HelpFactory on every help request.
            IEFTHelp help = HelpFactory.Create("EFTClient.Help");
            help.ShowMessageHelp((EFTMessageHelpIds)contextId);
        }
    }
}
