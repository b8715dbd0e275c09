/*
 * Holds the header record of an inventory adjustment journal entry and gives lazy access to its
 * detail lines. The constructor tags every instance with the inventory-adjust journal, its
 * extended journal type and ledger module 'I'. The key is built from JournalGUID. The detail list
 * is created on first read of InventoryAdjustmentDetails. GetGroupNumber ties that property name
 * to a load group, so IsPropertyLoaded can answer from the group-load state for details and from
 * the base class for everything else. Clone carries the details across only when they already
 * exist.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;

using Sage.Zenvato;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess.Collections;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Class to represent a Physical Adjustment
    /// </summary>
    [Serializable()]
    public class InventoryAdjustmentDHO : TransactionDHO
    {
        private EntityDHOList m_inventoryAdjustmentDetails;

        public InventoryAdjustmentDHO()
            : base()
        {
            // The base constructor runs first, so these three assignments override any defaults it
            // set and fix the journal kind before any data is loaded or saved.
            JournalKey.Journal = JournalType.InventoryAdjust;
            JournalEx = JournalExType.InventoryAdjEx;
            LedgerKey.Module = 'I';
        }

        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
        {
            // A new key object is built on every read, so it always reflects the current
            // JournalGUID rather than a value captured earlier.
            get { return new KeyInfo<Guid>(JournalGUID); }
        }

        public bool HasInventoryAdjustmentDetailsBeenLoaded
        {
            // This only reports whether the list object exists, which happens after the first read
            // of InventoryAdjustmentDetails or after Clone copies it; it does not query the
            // database.
            get { return m_inventoryAdjustmentDetails != null; }
        }

        public EntityDHOList InventoryAdjustmentDetails
        {
            get
            {
                if (m_inventoryAdjustmentDetails == null)
                {
                    // The data source is bound to this header, so the details it supplies belong
                    // to this object; later reads reuse the same list.
                    m_inventoryAdjustmentDetails = new EntityDHOList(new InventoryAdjustmentDetailDHODataSource(this));
                }
                return m_inventoryAdjustmentDetails;
            }
        }

        public override int GetGroupNumber(string propertyName)
        {
            // The comparison is exact and case-sensitive, so only this one spelling maps to a
            // group; every other name returns -1.
            if (propertyName == "InventoryAdjustmentDetails")
            { return (int)PropertyEnums.InventoryAdjustmentGroup.InventoryAdjustmentDetails; }
            else
            { return -1; }
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            // A negative result means the name is not one of this class's groups, so the question
            // is passed to the base class instead.
            if (groupNumber >= 0)
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        /// <summary>
        /// The details are copied only if already loaded, so cloning does not trigger a load. The
        /// new data source is built on the clone, not on this object.
        /// </summary>
        public override object Clone()
        {
            InventoryAdjustmentDHO clone = (InventoryAdjustmentDHO)base.Clone();

            if (m_inventoryAdjustmentDetails != null)
            {
                InventoryAdjustmentDetailDHODataSource dataSource = new InventoryAdjustmentDetailDHODataSource(clone, false);
                clone.m_inventoryAdjustmentDetails = new EntityDHOList(dataSource);
                clone.m_inventoryAdjustmentDetails.CopyFrom(m_inventoryAdjustmentDetails);
            }
            return clone;
        }
    }
}
