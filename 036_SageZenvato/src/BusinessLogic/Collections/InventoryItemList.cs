using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity InventoryItem (the company's InventoryItemDHODataSource rows).</summary>
    [BindableEntityList(typeof(InventoryItem))]
    public class InventoryItemList : ZenvatoEntityList
    {
        public InventoryItemList() : base(new EntityDHOList(new InventoryItemDHODataSource())) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return InventoryItem.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new InventoryItem(this, "Data", (InventoryItemDHO)dho);
        }

        public new InventoryItem this[int index]
        {
            get { return (InventoryItem)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
            {
                if (!RegisteredForEntitySavedEvent)
                {
                    InventoryItem.InventoryItemSaved += EntitySavedHandler;
                    RegisteredForEntitySavedEvent = true;
                }
            }
            else if (RegisteredForEntitySavedEvent)
            {
                InventoryItem.InventoryItemSaved -= EntitySavedHandler;
                RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (ReloadKeysOnDeletedEvent)
            {
                if (!RegisteredForEntityDeletedEvent)
                {
                    InventoryItem.InventoryItemDeleted += EntityDeletedHandler;
                    RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (RegisteredForEntityDeletedEvent)
            {
                InventoryItem.InventoryItemDeleted -= EntityDeletedHandler;
                RegisteredForEntityDeletedEvent = false;
            }
        }

        public int Add(InventoryItem entity)
        {
            return ListInterface.Add(entity);
        }

        protected override EntityDLO DLO
        {
            get { return InventoryItemDLO.Instance; }
        }
    }
}
