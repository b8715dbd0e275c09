using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="VendorCreditMemo"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(VendorCreditMemo))]
    public class VendorCreditMemoList : ZenvatoEntityList
    {
        public VendorCreditMemoList()
            : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.VendorCreditMemoDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return VendorCreditMemo.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new VendorCreditMemo(this, "Data", (VendorCreditMemoDHO)dho);
        }

        public int Add(VendorCreditMemo entity)
        {
            return ListInterface.Add(entity);
        }

        public new VendorCreditMemo this[int index]
        {
            get { return (VendorCreditMemo)ListInterface[index]; }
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
            get { return VendorCreditMemoDLO.Instance; }
        }
    }
}
