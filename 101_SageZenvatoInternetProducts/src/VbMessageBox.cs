/*
 * Shows a WinForms message box from a Visual Basic style button code and returns a Visual Basic
 * style result code. The one int is split by bit masks into a button set (low three bits), an icon
 * (0x10 to 0x40) and a default button (0x300 bits). Each part is translated on its own, and the
 * DialogResult is mapped back to a value from 1 to 7. For example, 0x124 gives Yes/No buttons, a
 * question icon and the second button as default.
 */
using System;
using System.Windows.Forms;

namespace Sage.Zenvato.InternetProducts
{
    static class VbMessageBox
    {
        /// <summary>
        /// The values overlap and are grouped by mask rather than being distinct bits.
        /// vbExclamation (0x30) equals vbCritical plus vbQuestion, and the button and
        /// default-button values are small numbers read under a mask.
        /// </summary>
        [Flags]
        private enum VbMsgBoxStyle : int
        {
            vbOKOnly = 0x0,
            vbOKCancel = 0x1,
            vbAbortRetryIgnore = 0x2,
            vbYesNoCancel = 0x3,
            vbYesNo = 0x4,
            vbRetryCancel = 0x5,
            vbCritical = 0x10,
            vbQuestion = 0x20,
            vbExclamation = 0x30,
            vbInformation = 0x40,
            vbDefaultButton1 = 0x0,
            vbDefaultButton2 = 0x100,
            vbDefaultButton3 = 0x200,
            vbDefaultButton4 = 0x300,
            vbApplicationModal = 0x0,
            vbSystemModal = 0x1000,
            vbMsgBoxHelpButton = 0x4000,
            vbMsgBoxSetForeground = 0x10000,
            vbMsgBoxRight = 524266,
            vbMsgBoxRtlReading = 0x100000
        }

        /// <summary>
        /// These results are cast to int and returned by Show, so callers see 1 for OK through 7
        /// for No.
        /// </summary>
        private enum VbMsgBoxResult
        {
            vbOK = 1,
            vbCancel = 2,
            vbAbort = 3,
            vbRetry = 4,
            vbIgnore = 5,
            vbYes = 6,
            vbNo = 7
        }

        private static MessageBoxButtons TranslateButtons(int nButtons)
        {
            MessageBoxButtons oButtonOptions = MessageBoxButtons.OK;
            // Masking with 0x7 keeps codes 0 to 5. Codes 6 and 7 match no branch and keep the OK
            // default.
            int nStyle = nButtons & 0x7;

            if (nStyle == (int)VbMsgBoxStyle.vbOKCancel)
                oButtonOptions = MessageBoxButtons.OKCancel;

            else if (nStyle == (int)VbMsgBoxStyle.vbOKOnly)
                oButtonOptions = MessageBoxButtons.OK;

            else if (nStyle == (int)VbMsgBoxStyle.vbRetryCancel)
                oButtonOptions = MessageBoxButtons.RetryCancel;

            else if (nStyle == (int)VbMsgBoxStyle.vbYesNo)
                oButtonOptions = MessageBoxButtons.YesNo;

            else if (nStyle == (int)VbMsgBoxStyle.vbYesNoCancel)
                oButtonOptions = MessageBoxButtons.YesNoCancel;

            else if (nStyle == (int)VbMsgBoxStyle.vbAbortRetryIgnore)
                oButtonOptions = MessageBoxButtons.AbortRetryIgnore;

            return oButtonOptions;
        }

        private static MessageBoxDefaultButton TranslateDefaultButtons(int nButtons)
        {
            MessageBoxDefaultButton oButtonOptions = MessageBoxDefaultButton.Button1;
            // Only 0, 0x100 and 0x200 are matched. vbDefaultButton4 (0x300) falls back to Button1,
            // because MessageBoxDefaultButton has only three choices.
            int nDefault = nButtons & 0x300;

            if (nDefault == (int)VbMsgBoxStyle.vbDefaultButton1)
                oButtonOptions = MessageBoxDefaultButton.Button1;

            else if (nDefault == (int)VbMsgBoxStyle.vbDefaultButton2)
                oButtonOptions = MessageBoxDefaultButton.Button2;

            else if (nDefault == (int)VbMsgBoxStyle.vbDefaultButton3)
                oButtonOptions = MessageBoxDefaultButton.Button3;

            return oButtonOptions;
        }

        private static MessageBoxIcon TranslateIcon(int nButtons)
        {
            MessageBoxIcon oIcon = MessageBoxIcon.None;

            // The order of these tests matters, because vbExclamation contains the vbCritical bit.
            // For 0x30 the first test sets Hand and the second replaces it with Exclamation. For
            // 0x10 alone only Hand is set, and for 0x20 the question branch is reached.
            if ((nButtons & (int)VbMsgBoxStyle.vbCritical) == (int)VbMsgBoxStyle.vbCritical)
                oIcon = MessageBoxIcon.Hand;

            if ((nButtons & (int)VbMsgBoxStyle.vbExclamation) == (int)VbMsgBoxStyle.vbExclamation)
                oIcon = MessageBoxIcon.Exclamation;

            else if ((nButtons & (int)VbMsgBoxStyle.vbQuestion) == (int)VbMsgBoxStyle.vbQuestion)
                oIcon = MessageBoxIcon.Question;

            // Information (0x40) is tested last, so it wins over any icon set earlier.
            if ((nButtons & (int)VbMsgBoxStyle.vbInformation) == (int)VbMsgBoxStyle.vbInformation)
                oIcon = MessageBoxIcon.Asterisk;

            return oIcon;
        }

        private static VbMsgBoxResult TranslateResult(DialogResult result)
        {
            // vbAbort is the fallback for any result the switch does not list. None maps to
            // vbCancel, so a box that closes without a choice reads as cancelled.
            VbMsgBoxResult vbResult = VbMsgBoxResult.vbAbort;

            switch (result)
            {
                case DialogResult.Abort: vbResult = VbMsgBoxResult.vbAbort; break;
                case DialogResult.Cancel: vbResult = VbMsgBoxResult.vbCancel; break;
                case DialogResult.Ignore: vbResult = VbMsgBoxResult.vbIgnore; break;
                case DialogResult.No: vbResult = VbMsgBoxResult.vbNo; break;
                case DialogResult.None: vbResult = VbMsgBoxResult.vbCancel; break;
                case DialogResult.OK: vbResult = VbMsgBoxResult.vbOK; break;
                case DialogResult.Retry: vbResult = VbMsgBoxResult.vbRetry; break;
                case DialogResult.Yes: vbResult = VbMsgBoxResult.vbYes; break;
            }

            return vbResult;
        }

        public static int Show(string sPrompt, int nButtons, string sTitle)
        {
            // The same code is passed to all three translators, so one int drives the buttons, the
            // icon and the default button together.
            return (int)TranslateResult(MessageBox.Show(sPrompt, sTitle, TranslateButtons(nButtons), TranslateIcon(nButtons), TranslateDefaultButtons(nButtons)));
        }

        public static int Show(string Msg, int Buttons, string Title, string HelpFile, int HelpContext) 
        {
            // There is no owner window and no extra options. HelpContext is turned into a string
            // and used as a topic id in HelpFile.
            return (int)TranslateResult(MessageBox.Show((IWin32Window)null, Msg, Title, TranslateButtons(Buttons), TranslateIcon(Buttons), TranslateDefaultButtons(Buttons), (MessageBoxOptions)0, HelpFile, HelpNavigator.TopicId, HelpContext.ToString())); 
        }
    
    }
}
