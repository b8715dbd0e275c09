/*
 * Narrows the generic list reader to entity lists and requires the owning query to be a
 * DescribedQuery; it adds no behavior of its own.
 */
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Data.Exchange.SyveVik.Queries
{
    public abstract class EntityListReader<ListType, EntityType> : ListReader<ListType, EntityType> where ListType : EntityList<EntityType> where EntityType : Entity
    {
        public EntityListReader(DescribedQuery owner, ListType list, QueryDeltaState stateBefore) :
            base(owner, list, stateBefore)
        {
        }
    }
}
