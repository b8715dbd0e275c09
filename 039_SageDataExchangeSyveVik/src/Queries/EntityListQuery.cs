/*
 * Specializes list queries for entity lists. Fetching is split into a company-specific GetList
 * step followed by a LoadList step, and derived classes must supply both the list and its reader.
 * The default LoadList overloads just call Load and ignore the delta state and any customer or
 * vendor argument.
 */
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public abstract class EntityListQuery<ListType, EntityType> : ListQuery<ListType, EntityType>
        where ListType : EntityList<EntityType>
         where EntityType : Entity
    {
        public EntityListQuery(IDataSyncAppService adapter)
            : base(adapter)
        {
        }
        protected abstract ListType GetList(Company company);
        protected abstract override ListReader<ListType, EntityType> GetReader(ListType list, QueryDeltaState stateBefore);
        /// <summary>
        /// Order matters here: the list is created for the company first and loaded second, so a
        /// LoadList override receives a list that exists but is not yet loaded.
        /// </summary>
        protected override ListType GetAndLoadList(Company company, QueryDeltaState stateBefore)
        {
            ListType list = GetList(company);
            LoadList(list, stateBefore);
            return list;
        }
        protected virtual void LoadList(ListType list, QueryDeltaState stateBefore)
        {
            list.Load();
        }
        protected virtual void LoadList(ListType list, QueryDeltaState stateBefore, Customer customer)
        {
            list.Load();
        }
        protected virtual void LoadList(ListType list, QueryDeltaState stateBefore, Vendor vendor)
        {
            list.Load();
        }
    }
}
