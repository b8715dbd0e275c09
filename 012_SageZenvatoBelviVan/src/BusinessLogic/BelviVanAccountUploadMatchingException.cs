/*
 * Internal exception that carries the MiniAccount involved in a failure. The one-argument
 * constructor leaves the base message at its default, while the other passes a message and an
 * optional inner exception through to Exception.
 */
using System;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
    class BelviVanAccountUploadMatchingException : Exception
    {
        #region Public Properties
        public MiniAccount Account { get; set; }
        #endregion Public Properties

        #region Public Constructor
        public BelviVanAccountUploadMatchingException(MiniAccount account)
        {
            Account = account;
        }

        public BelviVanAccountUploadMatchingException(MiniAccount account, string message, Exception innerException = null)
            : base(message, innerException)
        {
            Account = account;
        }
        #endregion Public Constructor
    }
}
