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
        DuplicateTransactionError
    }
}
