namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// NotExecuted is 0, so a response whose code was never set reads as not executed.
    /// </summary>
    public enum ResultCodes
    {
        NotExecuted,
        Approved,
        VoiceApproved,
        AccountDataSaved,
        Declined,
        Referral,
        Canceled,
        CommunicationError,
        /// <summary>
        /// The three error codes below tell request, acquirer and duplicate problems apart from a
        /// decline.
        /// </summary>
        RequestValueError,
        AcquirerValueError,
        DuplicateTransactionError,
        // Names the EFT client, its acquirer and the program use for the codes above, and the
        // codes that have no number above.
        Unknown = NotExecuted,
        None = NotExecuted,
        Success = Approved,
        UserCanceled = Canceled,
        CommunicationError_001 = CommunicationError,
        Data_Missing = RequestValueError,
        ValueInvalid = RequestValueError,
        HostNoConfiguration = AcquirerValueError,
        StoredIndicator = AccountDataSaved,
        Aborted = 11,
        ConfigurationError,
        DataError,
        Error,
        HostError,
        MerchantAccountError,
        Migrated,
        NotSupported,
        ProcessorError,
        SystemError,
        Timeout,
        TransactionNotSent,
        Validated,
        Voided
    }
}
