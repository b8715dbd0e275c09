using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class PayTypes
    {
        /// <summary>Takes the settings of another pay type (not its record number: this one is saved as a new record).</summary>
        public void SaveAsCopy(PayTypes source)
        {
            Name = source.Name;
            AccountRecordNumber = source.AccountRecordNumber;
            WageType = source.WageType;
            RateNumber = source.RateNumber;
            RateOrderNumber = source.RateOrderNumber;
            Category = source.Category;
            ExpansionBuffer = source.ExpansionBuffer;
        }
    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// The pay types as the payroll setup (093) reads and writes them as one set: load all, delete
    /// all, save the set.
    /// </summary>
    public partial class PayTypesList
    {
        private readonly List<PayTypes> m_pendingDeletes = new List<PayTypes>();
        private int m_loadedCount = -1;

        /// <summary>Fills the list with every pay type of the company, in rate number order.</summary>
        public void LoadAll()
        {
            Clear();
            m_pendingDeletes.Clear();
            EntitySortOrder order = new EntitySortOrder();
            order.SortOrders.Add(new PropertySortOrder(Sage.Zenvato.DataTypes.PropertyEnums.PayTypesProperty.RateNumber, PropertySortDirection.Ascending));
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                foreach (EntityDHO dho in PayTypesDLO.Instance.LoadAll(order, dbOperation))
                {
                    Add(new PayTypes((PayTypesDHO)dho));
                }
            }
            m_loadedCount = Count;
        }

        /// <summary>Marks every stored pay type of the list to be deleted by the next Save.</summary>
        public void DeleteAll()
        {
            foreach (PayTypes payType in this)
            {
                if (!payType.IsAdded)
                {
                    m_pendingDeletes.Add(payType);
                }
            }
        }

        /// <summary>Whether the list holds changes not saved yet.</summary>
        public bool IsModified
        {
            get
            {
                if (m_pendingDeletes.Count != 0 || (m_loadedCount >= 0 && m_loadedCount != Count))
                {
                    return true;
                }
                foreach (PayTypes payType in this)
                {
                    if (payType.IsAdded || payType.IsModified)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>Deletes the pay types marked for it, then writes the new and changed ones.</summary>
        public void Save()
        {
            foreach (PayTypes payType in m_pendingDeletes)
            {
                payType.Delete();
                Remove(payType);
            }
            m_pendingDeletes.Clear();
            foreach (PayTypes payType in this)
            {
                if (payType.IsAdded || payType.IsModified)
                {
                    payType.Save();
                }
            }
            m_loadedCount = Count;
        }
    }
}
