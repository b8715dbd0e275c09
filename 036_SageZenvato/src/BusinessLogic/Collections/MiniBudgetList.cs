using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniBudget (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniBudget))]
    public class MiniBudgetList : ZenvatoEntityList
    {
        public MiniBudgetList() : this(new EntityDHOList(new MiniBudgetDHODataSource())) { }

        public MiniBudgetList(EntityDHOList dhos) : base(dhos) { }

        public MiniBudgetList(bool wantsPages, bool async)
            : this(new MiniBudgetDHODataSource(async), wantsPages) { }

        public MiniBudgetList(MiniBudgetDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniBudget.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniBudget(this, "Data", (MiniBudgetDHO)dho);
        }

        public new MiniBudget this[int index]
        {
            get { return (MiniBudget)base.ListInterface[index]; }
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
            get { return MiniBudgetDLO.Instance; }
        }
    }
}
