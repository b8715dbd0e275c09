/*
 * Serves ContactDHO rows, either all or only those of one customer record. The scope is an int
 * record number plus a flag telling whether it was assigned, set through CustomerRecordCustomer or
 * the CustomerDHO constructors. With the flag set, AppendToWhereClause adds an Int32
 * CustomerRecord test to base-built queries and GetAllData loads that customer's children
 * directly; without it, the base class loads unfiltered. A set flag with record number 0 marks a
 * new parent and yields an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Collaboration.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Collections
{
    public class ContactDHODataSource : DHODataSource
    {
        #region Variables, Properties, Enums
        //variables of the parents keys
        private int m_customerRecordCustomer = 0;
        /// <summary>
        /// Distinguishes "no customer" from "customer record 0". It is never reset once true.
        /// </summary>
        private bool m_hasCustomerKeyBeenSet = false;
        
        public int CustomerRecordCustomer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_customerRecordCustomer; }
            // Any assignment, even 0, sets the flag, so assigning 0 puts the source into
            // new-parent mode.
            set
            {
                m_customerRecordCustomer = value;
                m_hasCustomerKeyBeenSet = true;
            }
        }
       
        public bool IsCustomerParentSet
        {
            get { return m_hasCustomerKeyBeenSet ; }
        }

        //How the user finds out if this DHO has a new parent and if it is set
        public override bool IsForNewParent
        {
            get { return m_hasCustomerKeyBeenSet && (m_customerRecordCustomer==0); }
        }
        
        public override bool HasAParent
        {
            get { return m_hasCustomerKeyBeenSet ; }
        }
        #endregion //Variables, Properties, Enums
        
        #region Add to the Where statment to get the proper origin data
	/// <summary>
	/// Adds text only when the customer key is set, with its Int32 parameter added alongside the ?
	/// placeholder. Example: isFirstClause false gives " AND ( CustomerRecord = ?)"; true gives "
	/// CustomerRecord = ?".
	/// </summary>
	public override void AppendToWhereClause(IDbCommand command, StringBuilder builder, bool isFirstClause)
        {
            if (m_hasCustomerKeyBeenSet)
            {
                if (!isFirstClause)
                    builder.Append(" AND (");
               
                builder.Append(" CustomerRecord = ?");
                EntityDLO.AddParameter(command, false,
                                              ":CustomerRecord",DbType.Int32, m_customerRecordCustomer); 
               
                if (!isFirstClause)
                    builder.Append(")");
            }
        }
        #endregion
    

        #region Construction and Destruction
        
        public ContactDHODataSource() : this(false)
        {
     	}
        
        public ContactDHODataSource(bool async): base(async)
        {
     	}
        
        public ContactDHODataSource(CustomerDHO parent) :
            this(parent, false)
        {
        }
        
        /// <summary>
        /// Copies parent.RecordNumber once, so later changes to the parent are not seen. A null
        /// parent throws NullReferenceException.
        /// </summary>
        public ContactDHODataSource(CustomerDHO parent, bool async) :
            this(async)
        {
            m_customerRecordCustomer = parent.RecordNumber;
            m_hasCustomerKeyBeenSet = true;
        }
        #endregion //Construction and Destruction

        
        #region Abstract properties
        
        protected override Type ItemType
        {
            get { return typeof(ContactDHO); }
        }
        
        protected override EntityDLO DLO
        {
            get { return ContactDLO.Instance; }
        }
        
        #endregion // Abstract properties
        
        
        
        #region Fetch all
        
        /// <summary>
        /// Retreives all the values for the current filter.
        /// </summary> 
        /// <param name="filter">A DataFilter to apply to the retrieving set.
        /// </param>
        /// <returns>All the DHO's for the specified filter.</returns>
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            IEnumerable dataValues = null;

            //if this DHO is for a new parent, then it will return nothing
            if (IsForNewParent)
            {
                // Nothing is opened or queried on this path; the caller gets an empty ArrayList.
                dataValues = new ArrayList();
                return dataValues;
            }
            String[] levelDef = null;
            KeyInfoBase key = null;

            if (IsCustomerParentSet)
            {
                levelDef = new String[] {"CustomerRecord"};
                key = new KeyInfo<int>(m_customerRecordCustomer); ;
            }

            // key is set only when the customer flag is set, so this picks the children load over
            // the base load. The filter argument is used only by base.GetAllData.
            if (key != null)
            {
                try
                {
                    //return only the values for the current parent
                    Operation.Open();
                    dataValues = ContactDLO.Instance.LoadChildrenOf(key, levelDef, Operation);
                }
                finally
                {
                    // Releases the operation even if LoadChildrenOf throws.
                    ReleaseOperation();
                }
            }
            else  //otherwise return all values for this filter (no parent information)
            {
                dataValues = base.GetAllData(filter);
            }

            return dataValues;
        }
        #endregion

    }
}
