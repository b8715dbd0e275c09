using System;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// Values of different enums are meant to be OR-combined into a single style word, so their
    /// bits must not overlap. Help is 16384, System is 4096 and Task is 8192.
    /// </summary>
    [Flags]
    public enum ModalFlags
    {
        Application = 0,
        System = 4096,
        Task = 8192,
    }

    [Flags]
    public enum MessageBoxExButtons
    {
        Help = 16384,
        /// <summary>
        /// The button choices are sequential values from 0 to 6, not single bits, so they cannot be
        /// combined with each other.
        /// </summary>
        AbortRetryIgnore = 2,
        CancelTryContinue = 6,
        OK = 0,
        OKCancel = 1,
        RetryCancel = 5,
        YesNo = 4,
        YesNoCancel = 3,
        // The names the program's screens (018 and the parts over it) use for the same choices.
        Ok = OK,
        OkCancel = OKCancel,
        None = OK,
        CancelRetry = RetryCancel,
        Yes = YesNo,
        No = YesNo,
        // Yes/No with the second button as the default (ZenvatoMessageBox's second-button-default bit, 0x100).
        NoYes = YesNo | 0x100
    }
}
