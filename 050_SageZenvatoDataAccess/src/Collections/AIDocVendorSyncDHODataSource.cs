/*
 * Ties the framework's DHODataSource to AIDocVendorSyncDHO items. It adds nothing beyond the two
 * required overrides, so all loading is inherited and runs through AIDocVendorSyncDLO.Instance.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
    public class AIDocVendorSyncDHODataSource : DHODataSource
    {
        #region Construction and Destruction

        /// <summary>
        /// Passes false, so a default instance loads synchronously.
        /// </summary>
        public AIDocVendorSyncDHODataSource()
            : this(false)
        {
        }

        public AIDocVendorSyncDHODataSource(bool async)
            : base(async)
        {
        }

        #endregion

        #region Abstract properties

        protected override Type ItemType
        {
            get { return typeof(AIDocVendorSyncDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return AIDocVendorSyncDLO.Instance; }
        }

        #endregion
    }
}
