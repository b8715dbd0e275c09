/*
 * Base for queries that load a whole list of entities up front and hand it to a reader. OnRun
 * opens the company for the context's dataset, lets the subclass load the list, and then lets it
 * wrap the list in a ListReader.
 */
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public abstract class ListQuery<ListType, ObjectType> : DescribedQuery
        where ListType : System.Collections.Generic.IList<ObjectType>
    {
        public ListQuery(IDataSyncAppService adapter)
        {
            Adapter = adapter;
        }

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            // Adapter must be a DataSyncAppService, or this cast throws.
            Company company = APIAccess.AccessCompany((DataSyncAppService) Adapter, context.Dataset);
            if (company == null)
            {
                throw new System.ApplicationException(Properties.Resources.CouldNotOpenCompany);
            }

            ListType list = GetAndLoadList(company, stateBefore);

            return GetReader(list, stateBefore);
        }


        protected abstract ListType GetAndLoadList(Company company, QueryDeltaState stateBefore);

        protected abstract ListReader<ListType, ObjectType> GetReader(ListType list, QueryDeltaState stateBefore);
    }
}
