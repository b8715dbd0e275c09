using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniCustomer (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniCustomer))]
    public class MiniCustomerList : ZenvatoEntityList
    {
        public MiniCustomerList() : this(new EntityDHOList(new MiniCustomerDHODataSource())) { }

        public MiniCustomerList(EntityDHOList dhos) : base(dhos) { }

        public MiniCustomerList(bool wantsPages, bool async)
            : this(new MiniCustomerDHODataSource(async), wantsPages) { }

        public MiniCustomerList(MiniCustomerDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniCustomer.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniCustomer(this, "Data", (MiniCustomerDHO)dho);
        }

        public new MiniCustomer this[int index]
        {
            get { return (MiniCustomer)base.ListInterface[index]; }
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
            get { return MiniCustomerDLO.Instance; }
        }
    }
}
