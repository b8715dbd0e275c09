using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A maintained record whose additions, changes and deletions are written to the company's
    /// audit trail, under the ID that the derived class names.
    /// </summary>
    public abstract class AuditedMaintenanceBusinessObject : MaintenanceBusinessObject
    {
        protected AuditedMaintenanceBusinessObject()
            : base()
        {
        }

        protected AuditedMaintenanceBusinessObject(KeyInfoBase key)
            : base(key)
        {
        }

        protected AuditedMaintenanceBusinessObject(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
        }

        /// <summary>The name under which the ID is shown in the audit trail ("User ID").</summary>
        protected abstract string AuditTrailIDName { get; }

        /// <summary>The property that holds the ID.</summary>
        protected abstract string AuditTrailIDProperty { get; }

        /// <summary>The ID written to the audit trail.</summary>
        protected abstract string AuditTrailID { get; }

        /// <summary>The kind of audit trail entry.</summary>
        protected abstract AuditTrailType AuditTrailClass { get; }

        protected override void OnSaved(BatchSequence sequence)
        {
            // IsAdded still tells an insert from an update here (AcceptChanges clears it later).
            AuditTrailActionType action = IsAdded ? AuditTrailActionType.AUD_ADD : AuditTrailActionType.AUD_CHANGE;
            string description = AuditTrailIDName + ": " + AuditTrailID;

            object originalID;
            if (!IsAdded && GetOriginalFieldValue(AuditTrailIDProperty, out originalID)
                && originalID != null && (originalID as string) != AuditTrailID)
            {
                description = AuditTrailIDName + ": " + originalID + " -> " + AuditTrailID;
            }

            AuditTrail.WriteEntry(null, AuditTrailID, string.Empty, action, AuditTrailClass, 0, 0, 0m, description);

            base.OnSaved(sequence);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            AuditTrail.WriteEntry(null, AuditTrailID, string.Empty, AuditTrailActionType.AUD_DELETE, AuditTrailClass,
                0, 0, 0m, AuditTrailIDName + ": " + AuditTrailID);

            base.OnDeleted(key, sequence);
        }
    }
}
