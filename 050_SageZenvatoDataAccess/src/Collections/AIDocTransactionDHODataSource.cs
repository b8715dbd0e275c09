/*
 * Ties the framework's DHODataSource to AIDocTransactionDHO items. It adds no query logic of its
 * own, so every fetch is inherited and goes through the entity DLO that the DLO property returns.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
    public class AIDocTransactionDHODataSource : DHODataSource
    {
        #region Construction and Destruction

        /// <summary>
        /// Defaults to synchronous loading by passing false.
        /// </summary>
        public AIDocTransactionDHODataSource()
            : this(false)
        {
        }

        public AIDocTransactionDHODataSource(bool async)
            : base(async)
        {
        }

        #endregion

        #region Abstract properties

        protected override Type ItemType
        {
            get { return typeof(AIDocTransactionDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return AIDocTransactionDLO.Instance; }
        }

        #endregion
    }
}
