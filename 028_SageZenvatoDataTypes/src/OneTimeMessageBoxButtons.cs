/*
 * Button sets for a one-time message box, stored in a byte. The CopyToClipboard sets repeat the
 * first six in the same order, six places on, so YesNo is 4 and CopyToClipboardYesNo is 10.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum OneTimeMessageBoxButtons : byte
    {
        AbortRetryIgnore,
        OK,
        OKCancel,
        RetryCancel,
        YesNo,
        YesNoCancel,

        CopyToClipboardAbortRetryIgnore,
        CopyToClipboardOK,
        CopyToClipboardOKCancel,
        CopyToClipboardRetryCancel,
        CopyToClipboardYesNo,
        CopyToClipboardYesNoCancel,

        SetupContinue,
        OneCustomButtonSetup,
        TwoCustomButtonSetup,
    }
}
