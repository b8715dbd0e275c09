using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniSalesTaxAuthority (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniSalesTaxAuthority))]
    public class MiniSalesTaxAuthorityList : ZenvatoEntityList
    {
        public MiniSalesTaxAuthorityList() : this(new EntityDHOList(new MiniSalesTaxAuthorityDHODataSource())) { }

        public MiniSalesTaxAuthorityList(EntityDHOList dhos) : base(dhos) { }

        public MiniSalesTaxAuthorityList(bool wantsPages, bool async)
            : this(new MiniSalesTaxAuthorityDHODataSource(async), wantsPages) { }

        public MiniSalesTaxAuthorityList(MiniSalesTaxAuthorityDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniSalesTaxAuthority.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniSalesTaxAuthority(this, "Data", (MiniSalesTaxAuthorityDHO)dho);
        }

        public new MiniSalesTaxAuthority this[int index]
        {
            get { return (MiniSalesTaxAuthority)base.ListInterface[index]; }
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
            get { return MiniSalesTaxAuthorityDLO.Instance; }
        }
    }
}
