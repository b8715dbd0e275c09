namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// Implicit values 0 to 4, so None is the default.
    /// </summary>
    public enum TransactionStatusCodes
    {
        None,
        Sale,
        PreAuthorization,
        Captured,
        Voided,
        // Names the acquirer's status query uses for the codes above, and the codes that have no
        // number above.
        Unknown = None,
        Authorized = PreAuthorization,
        Settled = Captured,
        ReversalReceived = 5
    }
}
