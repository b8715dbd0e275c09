using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity Account (the company's AccountDHODataSource rows).</summary>
    [BindableEntityList(typeof(Account))]
    public partial class AccountList : ZenvatoEntityList
    {
        public AccountList() : base(new EntityDHOList(new AccountDHODataSource())) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Account.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Account(this, "Data", (AccountDHO)dho);
        }

        public new Account this[int index]
        {
            get { return (Account)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (ReloadKeysOnInsertedEvent || ReloadKeysOnUpdatedEvent)
            {
                if (!RegisteredForEntitySavedEvent)
                {
                    Account.AccountSaved += EntitySavedHandler;
                    RegisteredForEntitySavedEvent = true;
                }
            }
            else if (RegisteredForEntitySavedEvent)
            {
                Account.AccountSaved -= EntitySavedHandler;
                RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (ReloadKeysOnDeletedEvent)
            {
                if (!RegisteredForEntityDeletedEvent)
                {
                    Account.AccountDeleted += EntityDeletedHandler;
                    RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (RegisteredForEntityDeletedEvent)
            {
                Account.AccountDeleted -= EntityDeletedHandler;
                RegisteredForEntityDeletedEvent = false;
            }
        }

        public int Add(Account entity)
        {
            return ListInterface.Add(entity);
        }

        protected override EntityDLO DLO
        {
            get { return AccountDLO.Instance; }
        }
    }
}
