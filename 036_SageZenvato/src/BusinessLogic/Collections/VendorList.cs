using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity Vendor (the company's VendorDHODataSource rows).</summary>
    [BindableEntityList(typeof(Vendor))]
    public class VendorList : ZenvatoEntityList
    {
        public VendorList() : base(new EntityDHOList(new VendorDHODataSource())) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Vendor.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Vendor(this, "Data", (VendorDHO)dho);
        }

        public new Vendor this[int index]
        {
            get { return (Vendor)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
            {
                if (!RegisteredForEntitySavedEvent)
                {
                    Vendor.VendorSaved += EntitySavedHandler;
                    RegisteredForEntitySavedEvent = true;
                }
            }
            else if (RegisteredForEntitySavedEvent)
            {
                Vendor.VendorSaved -= EntitySavedHandler;
                RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (ReloadKeysOnDeletedEvent)
            {
                if (!RegisteredForEntityDeletedEvent)
                {
                    Vendor.VendorDeleted += EntityDeletedHandler;
                    RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (RegisteredForEntityDeletedEvent)
            {
                Vendor.VendorDeleted -= EntityDeletedHandler;
                RegisteredForEntityDeletedEvent = false;
            }
        }

        public int Add(Vendor entity)
        {
            return ListInterface.Add(entity);
        }

        protected override EntityDLO DLO
        {
            get { return VendorDLO.Instance; }
        }
    }
}
