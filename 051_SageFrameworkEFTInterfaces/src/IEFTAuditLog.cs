/*
 * Contract for writing one audit record about a request-response, with its event type, action and
 * result.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public interface IEFTAuditLog
    {
        bool WriteRecord(IEFTRequestResponse rr, AuditLogEventTypes eventType, string eventAction,
            AuditLogEventResults eventResult, string affectedResourceName);
    }
}
