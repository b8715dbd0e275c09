using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniUserTaxTable (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniUserTaxTable))]
    public class MiniUserTaxTableList : ZenvatoEntityList
    {
        public MiniUserTaxTableList() : this(new EntityDHOList(new MiniUserTaxTableDHODataSource())) { }

        public MiniUserTaxTableList(EntityDHOList dhos) : base(dhos) { }

        public MiniUserTaxTableList(bool wantsPages, bool async)
            : this(new MiniUserTaxTableDHODataSource(async), wantsPages) { }

        public MiniUserTaxTableList(MiniUserTaxTableDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniUserTaxTable.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniUserTaxTable(this, "Data", (MiniUserTaxTableDHO)dho);
        }

        public new MiniUserTaxTable this[int index]
        {
            get { return (MiniUserTaxTable)base.ListInterface[index]; }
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
            get { return MiniUserTaxTableDLO.Instance; }
        }
    }
}
