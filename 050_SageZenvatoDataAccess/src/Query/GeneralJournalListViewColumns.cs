/*
 * Column alias names for general journal list views, kept as shared static read-only strings.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public static class GeneralJournalListViewColumns
    {
        public static readonly string Reference = "Reference";
        public static readonly string Amount = "Amount";
        public static readonly string IsReversed = "IsReversed";
    }
}
