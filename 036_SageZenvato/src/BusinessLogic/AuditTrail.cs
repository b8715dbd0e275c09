using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's audit trail: who did what to which record, and when.
    /// </summary>
    public static class AuditTrail
    {
        /// <summary>
        /// Writes one entry for the current user, when the company keeps an audit trail. With no
        /// operation context given, the entry is written on a connection of its own.
        /// </summary>
        public static void WriteEntry(DbOperationContext dbOperation, string reference, string id, AuditTrailActionType action,
            AuditTrailType type, uint postOrder, uint ticketType, decimal amount, string description)
        {
            // Only a company that keeps an audit trail gets entries.
            if (!Company.Instance.UseAuditTrail)
            {
                return;
            }
            AuditTrailDHO dho = (AuditTrailDHO)AuditTrailDLO.Instance.CreateDHO();
            dho.TimeStamp = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            User user = CompanyContext.Instance.CurrentUserIfLoggedIn;
            dho.UserID = user != null ? user.UserID : string.Empty;
            dho.Reference = reference ?? string.Empty;
            dho.TransID = id ?? string.Empty;
            dho.Action = (uint)action;
            dho.Type = (uint)type;
            dho.PostOrder = postOrder;
            dho.Tickettype = ticketType;
            dho.MainAmt = amount;
            dho.Description = description ?? string.Empty;

            EntityDHO entityDHO = dho;
            if (dbOperation != null)
            {
                AuditTrailDLO.Instance.Save(ref entityDHO, dbOperation);
            }
            else
            {
                using (DbOperationContext operation = AuditTrailDLO.Instance.GetDbOperationContext(true))
                {
                    AuditTrailDLO.Instance.Save(ref entityDHO, operation);
                }
            }
        }
    }
}
