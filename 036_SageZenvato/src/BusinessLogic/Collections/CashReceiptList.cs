using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="CashReceipt"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(CashReceipt))]
    public class CashReceiptList : ZenvatoEntityList
    {
        public CashReceiptList()
            : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.CashReceiptDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return CashReceipt.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new CashReceipt(this, "Data", (CashReceiptDHO)dho);
        }

        public int Add(CashReceipt entity)
        {
            return ListInterface.Add(entity);
        }

        public new CashReceipt this[int index]
        {
            get { return (CashReceipt)ListInterface[index]; }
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
            get { return CashReceiptDLO.Instance; }
        }
    }
}
