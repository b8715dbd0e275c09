using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniCostCode (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniCostCode))]
    public class MiniCostCodeList : ZenvatoEntityList
    {
        public MiniCostCodeList() : this(new EntityDHOList(new MiniCostCodeDHODataSource())) { }

        public MiniCostCodeList(EntityDHOList dhos) : base(dhos) { }

        public MiniCostCodeList(bool wantsPages, bool async)
            : this(new MiniCostCodeDHODataSource(async), wantsPages) { }

        public MiniCostCodeList(MiniCostCodeDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniCostCode.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniCostCode(this, "Data", (MiniCostCodeDHO)dho);
        }

        public new MiniCostCode this[int index]
        {
            get { return (MiniCostCode)base.ListInterface[index]; }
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
            get { return MiniCostCodeDLO.Instance; }
        }
    }
}
