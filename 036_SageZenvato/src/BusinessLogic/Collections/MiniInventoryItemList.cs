using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity MiniInventoryItem (the short records the ID lookups show).</summary>
    [BindableEntityList(typeof(MiniInventoryItem))]
    public class MiniInventoryItemList : ZenvatoEntityList
    {
        public MiniInventoryItemList() : this(new EntityDHOList(new MiniInventoryItemDHODataSource())) { }

        public MiniInventoryItemList(EntityDHOList dhos) : base(dhos) { }

        public MiniInventoryItemList(bool wantsPages, bool async)
            : this(new MiniInventoryItemDHODataSource(async), wantsPages) { }

        public MiniInventoryItemList(MiniInventoryItemDHODataSource dataSource, bool wantsPages)
            : base(new EntityDHOList(dataSource), wantsPages) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniInventoryItem.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new MiniInventoryItem(this, "Data", (MiniInventoryItemDHO)dho);
        }

        public new MiniInventoryItem this[int index]
        {
            get { return (MiniInventoryItem)base.ListInterface[index]; }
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
            get { return MiniInventoryItemDLO.Instance; }
        }
    }
}
