using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniVendor (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniVendor))]
    public class MiniVendorList : ZenvatoEntityList
    {
        public MiniVendorList() : this(new EntityDHOList(new MiniVendorDHODataSource())) { }

        public MiniVendorList(EntityDHOList dhos) : base(dhos) { }

        public MiniVendorList(bool wantsPages, bool async)
            : this(new MiniVendorDHODataSource(async), wantsPages) { }

        public MiniVendorList(MiniVendorDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniVendor.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniVendor(this, "Data", (MiniVendorDHO)dho);
        }

        public new MiniVendor this[int index]
        {
            get { return (MiniVendor)base.ListInterface[index]; }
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
            get { return MiniVendorDLO.Instance; }
        }
    }
}
