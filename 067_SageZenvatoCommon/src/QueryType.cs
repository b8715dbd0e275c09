/*
 * QueryType chooses between one record, all records or a count, and the Query namespace adds
 * customer filters.
 */
namespace Sage.Zenvato.Common
{
    public enum QueryType
    {
        OneRecord,
        AllRecords,
        Count
    }
}

namespace Sage.Zenvato.Common.Query
{
    public enum CustomerProspectFilter
    {
        Customer = 0,
        Prospect = 1,
        Both = 2
    }

    public enum CustomerActiveFilter
    {
        Active = 0,
        Inactive = 1,
        Both = 2
    }
    public enum CustomerDeliveryMethodFilter
    {
        /// <summary>
        /// PrintAndEMail is 0, like Customer and Active in the other filters, so an unset filter
        /// field holds it.
        /// </summary>
        PrintAndEMail = 0,
        Print = 1,
        EMail = 2,
    }
}
