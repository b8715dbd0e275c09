/*
 * Ties the framework's DHODataSource to ArchivedBudgetSummaryDHO items. Only ItemType and DLO are
 * supplied, so all loading and filtering behaviour is inherited and reaches the database through
 * ArchivedBudgetSummaryDLO.Instance.
 */
using System;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Collaboration.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Collections
{
    public class ArchivedBudgetSummaryDHODataSource : DHODataSource
    {
        
        #region Construction and Destruction
        
        /// <summary>
        /// Chains with async set to false, so a default instance loads synchronously.
        /// </summary>
        public ArchivedBudgetSummaryDHODataSource() : this(false)
        {
     	}
        
        public ArchivedBudgetSummaryDHODataSource(bool async): base(async)
        {
     	}
        #endregion //Construction and Destruction

        
        #region Abstract properties
        
        protected override Type ItemType
        {
            get { return typeof(ArchivedBudgetSummaryDHO); }
        }
        
        protected override EntityDLO DLO
        {
            get { return ArchivedBudgetSummaryDLO.Instance; }
        }
        
        #endregion // Abstract properties
        
    }
}
