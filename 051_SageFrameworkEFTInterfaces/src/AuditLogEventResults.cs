/*
 * Outcome passed to IEFTAuditLog.WriteRecord: Success is 0 and Failure 1.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public enum AuditLogEventResults
    {
        Success = 0, Failure = 1
    }
}
