using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniJob (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniJob))]
    public class MiniJobList : ZenvatoEntityList
    {
        public MiniJobList() : this(new EntityDHOList(new MiniJobDHODataSource())) { }

        public MiniJobList(EntityDHOList dhos) : base(dhos) { }

        public MiniJobList(bool wantsPages, bool async)
            : this(new MiniJobDHODataSource(async), wantsPages) { }

        public MiniJobList(MiniJobDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniJob.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniJob(this, "Data", (MiniJobDHO)dho);
        }

        public new MiniJob this[int index]
        {
            get { return (MiniJob)base.ListInterface[index]; }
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
            get { return MiniJobDLO.Instance; }
        }
    }
}
