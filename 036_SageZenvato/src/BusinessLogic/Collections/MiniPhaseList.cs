using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniPhase (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniPhase))]
    public class MiniPhaseList : ZenvatoEntityList
    {
        public MiniPhaseList() : this(new EntityDHOList(new MiniPhaseDHODataSource())) { }

        public MiniPhaseList(EntityDHOList dhos) : base(dhos) { }

        public MiniPhaseList(bool wantsPages, bool async)
            : this(new MiniPhaseDHODataSource(async), wantsPages) { }

        public MiniPhaseList(MiniPhaseDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniPhase.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniPhase(this, "Data", (MiniPhaseDHO)dho);
        }

        public new MiniPhase this[int index]
        {
            get { return (MiniPhase)base.ListInterface[index]; }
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
            get { return MiniPhaseDLO.Instance; }
        }
    }
}
