/*
 * Thrown by BelviVanRequest.Send on an HTTP 429 reply. It carries the request that was refused, so
 * a caller can get at it.
 */
using System;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
    public class BelviVanRateLimitException : Exception
    {
        #region Public Constructors
        public BelviVanRateLimitException(BelviVanRequest failedRequest)
        {
            FailedRequest = failedRequest;
        }
        #endregion Public Constructors

        #region Public Properties
        public BelviVanRequest FailedRequest
        {
            get;
            protected set;
        }
        #endregion Public Properties
    }
}
