/*
 * Exception that carries the BelviVanAccount tied to a failure in S1Account; no message reaches
 * the base, so Exception's default message is used.
 */
using System;

using Sage.Zenvato.BelviVan.DataTypes;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
    public class BelviVanAccountException : Exception
    {
        #region Public Properties
        public BelviVanAccount S1Account { get; set; }
        #endregion Public Properties

        #region Constructor
        public BelviVanAccountException(BelviVanAccount s1Acct)
        {
            S1Account = s1Acct;
        }
        #endregion Constructor
    }
}
