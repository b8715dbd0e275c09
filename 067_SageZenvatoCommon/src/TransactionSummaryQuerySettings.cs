using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Settings for the transaction-summary query (050's TransactionSummaryExecutor): the journal
    /// types to sum and the date range, widened there to whole months.
    /// </summary>
    public class TransactionSummaryQuerySettings : QuerySettings
    {
        public List<int> JournalExTypes { get; set; }

        public DateTime StartDateFilter { get; set; }

        public DateTime EndDateFilter { get; set; }
    }
}
