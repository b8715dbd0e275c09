/*
 * Ties the framework's DHODataSource to CashFlowDHO items. Only ItemType and DLO are supplied, so
 * all loading is inherited and runs through CashFlowDLO.Instance.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
    public class CashFlowDHODataSource : DHODataSource
    {
        #region Construction and Destruction

        /// <summary>
        /// Passes false, so a default instance loads synchronously.
        /// </summary>
        public CashFlowDHODataSource()
            : this(false)
        {
        }

        public CashFlowDHODataSource(bool async)
            : base(async)
        {
        }

        #endregion

        #region Abstract properties

        protected override Type ItemType
        {
            get { return typeof(CashFlowDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return CashFlowDLO.Instance; }
        }

        #endregion
    }
}
