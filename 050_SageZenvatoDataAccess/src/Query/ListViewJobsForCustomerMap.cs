/*
 * Reuses the job list mapping, taking the level 1 FROM string as its default and returning -1 as
 * its for-customer complexity level.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewJobsForCustomerMap : ListViewJobMap
    {
        protected override string DefaultFromFieldString { get { return Level1SQLComplexityFromFieldString; } }
        protected override int ForCustomerSQLComplexityLevel { get { return -1; } }
    }
}
