using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="CashDisbursement"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(CashDisbursement))]
    public class CashDisbursementList : ZenvatoEntityList
    {
        public CashDisbursementList()
            : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.CashDisbursementDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return CashDisbursement.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new CashDisbursement(this, "Data", (CashDisbursementDHO)dho);
        }

        public int Add(CashDisbursement entity)
        {
            return ListInterface.Add(entity);
        }

        public new CashDisbursement this[int index]
        {
            get { return (CashDisbursement)ListInterface[index]; }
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
            get { return CashDisbursementDLO.Instance; }
        }
    }
}
