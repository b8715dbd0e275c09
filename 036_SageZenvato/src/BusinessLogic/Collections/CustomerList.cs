using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity Customer (the company's CustomerDHODataSource rows).</summary>
    [BindableEntityList(typeof(Customer))]
    public class CustomerList : ZenvatoEntityList
    {
        public CustomerList() : base(new EntityDHOList(new CustomerDHODataSource())) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Customer.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Customer(this, "Data", (CustomerDHO)dho);
        }

        public new Customer this[int index]
        {
            get { return (Customer)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
            {
                if (!RegisteredForEntitySavedEvent)
                {
                    Customer.CustomerSaved += EntitySavedHandler;
                    RegisteredForEntitySavedEvent = true;
                }
            }
            else if (RegisteredForEntitySavedEvent)
            {
                Customer.CustomerSaved -= EntitySavedHandler;
                RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (ReloadKeysOnDeletedEvent)
            {
                if (!RegisteredForEntityDeletedEvent)
                {
                    Customer.CustomerDeleted += EntityDeletedHandler;
                    RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (RegisteredForEntityDeletedEvent)
            {
                Customer.CustomerDeleted -= EntityDeletedHandler;
                RegisteredForEntityDeletedEvent = false;
            }
        }

        public int Add(Customer entity)
        {
            return ListInterface.Add(entity);
        }

        protected override EntityDLO DLO
        {
            get { return CustomerDLO.Instance; }
        }
    }
}
