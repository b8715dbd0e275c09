using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniZenvatoTaxTable (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniZenvatoTaxTable))]
    public class MiniZenvatoTaxTableList : ZenvatoEntityList
    {
        public MiniZenvatoTaxTableList() : this(new EntityDHOList(new MiniZenvatoTaxTableDHODataSource())) { }

        public MiniZenvatoTaxTableList(EntityDHOList dhos) : base(dhos) { }

        public MiniZenvatoTaxTableList(bool wantsPages, bool async)
            : this(new MiniZenvatoTaxTableDHODataSource(async), wantsPages) { }

        public MiniZenvatoTaxTableList(MiniZenvatoTaxTableDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniZenvatoTaxTable.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniZenvatoTaxTable(this, "Data", (MiniZenvatoTaxTableDHO)dho);
        }

        public new MiniZenvatoTaxTable this[int index]
        {
            get { return (MiniZenvatoTaxTable)base.ListInterface[index]; }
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
            get { return MiniZenvatoTaxTableDLO.Instance; }
        }
    }
}
