using System;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Query settings object for this API.
    /// </summary>
    public class JobToDateProfitQuerySettings : QuerySettings
    {
        /// <summary>
        /// Start date to run the query.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// End date to run the query.
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Includes entries from which transactions statuses?
        /// </summary>
        public PostStatusFilterType PostStatusFilter { get; set; }

        /// <summary>
        /// Contains the list of filters that have been selected to display data from.
        /// </summary>
        public ListViewQueryFilterContainer Filters { get; set; }

        /// <summary>
        /// Indicates whether the data should be sorted based on Cash Basis data. False if Accrual Basis.
        /// </summary>
        public bool IsCashBasis { get; set; }
    }
}
