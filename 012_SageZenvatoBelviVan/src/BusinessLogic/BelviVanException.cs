/*
 * Exception that carries a BelviVanDownloadStatus, which only this class or a subclass can set.
 * BelviVanReceipt throws it with error types such as InvoiceNotFoundError when downloaded data
 * cannot be applied.
 */
using System;
using Newtonsoft.Json.Linq;
using Sage.Zenvato.BelviVan.DataTypes;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
    class BelviVanException : Exception
    {

        #region Public Properties
        public BelviVanDownloadStatus Status
        {
            get;
            protected set;
        }
        #endregion Public Properties

        #region Public Constructor
        /// <summary>
        /// Without a message argument, the base message is String.Empty rather than the Exception
        /// default.
        /// </summary>
        public BelviVanException(BelviVanDownloadStatus status, Exception innerException = null) : base(String.Empty, innerException)
        {
            Status = status;
        }

        public BelviVanException(BelviVanDownloadStatus status, string message, Exception innerException = null) : base(message, innerException)
        {
            Status = status;
        }
        #endregion Public Constructor
    }
}
