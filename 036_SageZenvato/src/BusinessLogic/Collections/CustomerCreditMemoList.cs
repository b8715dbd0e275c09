using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="CustomerCreditMemo"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(CustomerCreditMemo))]
    public partial class CustomerCreditMemoList : ZenvatoEntityList
    {
        public CustomerCreditMemoList()
            : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.CustomerCreditMemoDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return CustomerCreditMemo.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new CustomerCreditMemo(this, "Data", (CustomerCreditMemoDHO)dho);
        }

        public int Add(CustomerCreditMemo entity)
        {
            return ListInterface.Add(entity);
        }

        public new CustomerCreditMemo this[int index]
        {
            get { return (CustomerCreditMemo)ListInterface[index]; }
            set { ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return CustomerCreditMemoDLO.Instance; }
        }
    }
}
