/*
 * Ties the framework's DHODataSource to BankAcntIDMapDHO items. It overrides only ItemType and
 * DLO, so every fetch is inherited and goes through BankAcntIDMapDLO.Instance.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
    public class BankAcntIDMapDHODataSource : DHODataSource
    {
        #region Construction and Destruction

        /// <summary>
        /// Passes false, so a default instance loads synchronously.
        /// </summary>
        public BankAcntIDMapDHODataSource()
            : this(false)
        {
        }

        public BankAcntIDMapDHODataSource(bool async)
            : base(async)
        {
        }

        #endregion

        #region Abstract properties

        protected override Type ItemType
        {
            get { return typeof(BankAcntIDMapDHO); }
        }

        protected override EntityDLO DLO
        {
            get { return BankAcntIDMapDLO.Instance; }
        }

        #endregion
    }
}
