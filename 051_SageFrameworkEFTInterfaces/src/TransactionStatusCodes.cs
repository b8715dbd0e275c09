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
        Voided
    }
}
