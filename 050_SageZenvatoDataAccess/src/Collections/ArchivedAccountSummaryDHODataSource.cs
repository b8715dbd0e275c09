/*
 * Ties the framework's DHODataSource to ArchivedAccountSummaryDHO items. Only the two required
 * overrides are added, so loading and filtering come from the base class. The base class uses
 * ItemType for the objects it builds and DLO for database access.
 */
using System;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Collaboration.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Collections
{
    public class ArchivedAccountSummaryDHODataSource : DHODataSource
    {
        
        #region Construction and Destruction
        
        /// <summary>
        /// Chains with async set to false, so a default instance loads synchronously.
        /// </summary>
        public ArchivedAccountSummaryDHODataSource() : this(false)
        {
     	}
        
        public ArchivedAccountSummaryDHODataSource(bool async): base(async)
        {
     	}
        #endregion //Construction and Destruction

        
        #region Abstract properties
        
        protected override Type ItemType
        {
            get { return typeof(ArchivedAccountSummaryDHO); }
        }
        
        protected override EntityDLO DLO
        {
            get { return ArchivedAccountSummaryDLO.Instance; }
        }
        
        #endregion // Abstract properties
        
    }
}
