using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniSalesTaxCode (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniSalesTaxCode))]
    public class MiniSalesTaxCodeList : ZenvatoEntityList
    {
        public MiniSalesTaxCodeList() : this(new EntityDHOList(new MiniSalesTaxCodeDHODataSource())) { }

        public MiniSalesTaxCodeList(EntityDHOList dhos) : base(dhos) { }

        public MiniSalesTaxCodeList(bool wantsPages, bool async)
            : this(new MiniSalesTaxCodeDHODataSource(async), wantsPages) { }

        public MiniSalesTaxCodeList(MiniSalesTaxCodeDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniSalesTaxCode.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniSalesTaxCode(this, "Data", (MiniSalesTaxCodeDHO)dho);
        }

        public new MiniSalesTaxCode this[int index]
        {
            get { return (MiniSalesTaxCode)base.ListInterface[index]; }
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
            get { return MiniSalesTaxCodeDLO.Instance; }
        }
    }
}
