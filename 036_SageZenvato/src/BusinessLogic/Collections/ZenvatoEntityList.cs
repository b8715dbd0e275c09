using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// Base of the program's bindable entity lists: an EntityList over the DHOs of one table
    /// (the typed lists add their entity's members and sign up for its saved/deleted events).
    /// </summary>
    public abstract partial class ZenvatoEntityList : EntityList
    {
        protected ZenvatoEntityList()
            : base()
        {
        }

        protected ZenvatoEntityList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected ZenvatoEntityList(EntityDHOList dhos, bool wantsPages)
            : base(dhos, wantsPages)
        {
        }
    }
}
