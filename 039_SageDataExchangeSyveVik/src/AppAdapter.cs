using Sage.Data.Exchange.SyveVik.Queries;
using Sage.Data.Exchange.SyveVik.Verbs;

namespace Sage.Data.Exchange.SyveVik
{
    /// <summary>
    /// The accounting program's application adapter, as the engine loads it by name
    /// ("-appadapter:Sage.Data.Exchange.SyveVik.AppAdapter"; 065 names it the same): the lists the
    /// company's data is read through and the verbs that change it.
    /// </summary>
    public class AppAdapter : DataSyncAppService
    {
        /// <summary>
        /// The customers. The transaction queries (Trx*Query) are sub-queries that run under a
        /// parent query and have no schema description in this build: they are not offered.
        /// </summary>
        public override DataQuery[] GetQueries()
        {
            return new DataQuery[]
            {
                new CustomerQuery(this),
            };
        }

        public override VerbType[] GetVerbs()
        {
            return new VerbType[] { new CreateCustomerVerb(this) };
        }
    }
}
