using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniAccount (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniAccount))]
    public class MiniAccountList : ZenvatoEntityList
    {
        public MiniAccountList() : this(new EntityDHOList(new MiniAccountDHODataSource())) { }

        public MiniAccountList(EntityDHOList dhos) : base(dhos) { }

        public MiniAccountList(bool wantsPages, bool async)
            : this(new MiniAccountDHODataSource(async), wantsPages) { }

        public MiniAccountList(MiniAccountDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniAccount.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniAccount(this, "Data", (MiniAccountDHO)dho);
        }

        public new MiniAccount this[int index]
        {
            get { return (MiniAccount)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return MiniAccountDLO.Instance; }
        }
    }
}
