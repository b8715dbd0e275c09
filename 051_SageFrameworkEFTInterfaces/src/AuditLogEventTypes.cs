/*
 * Kind of event passed to IEFTAuditLog.WriteRecord, numbered 0 to 3.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public enum AuditLogEventTypes
    {
        LogCreation = 0, CreditCardTransaction = 1, DebitCardTransaction = 2, Swipe = 3
    }
}
