using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Settings for the transaction-status query (050's TranStatusExecutor): which kind of
    /// transaction and the date range.
    /// </summary>
    public class TranStatusQuerySettings : QuerySettings
    {
        public StatusCodeType TransactionType { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
