using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity Phase (the company's PhaseDHODataSource rows).</summary>
    [BindableEntityList(typeof(Phase))]
    public class PhaseList : ZenvatoEntityList
    {
        public PhaseList() : base(new EntityDHOList(new PhaseDHODataSource())) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Phase.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Phase(this, "Data", (PhaseDHO)dho);
        }

        public new Phase this[int index]
        {
            get { return (Phase)base.ListInterface[index]; }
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
            get { return PhaseDLO.Instance; }
        }
    }
}
