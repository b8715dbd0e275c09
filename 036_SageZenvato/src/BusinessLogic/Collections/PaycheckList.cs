using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// Bindable list of the company's paychecks.
    /// </summary>
    [BindableEntityList(typeof(Paycheck))]
    public class PaycheckList : ZenvatoEntityList
    {
        public PaycheckList() : this(new EntityDHOList(new PaycheckDHODataSource())) { }

        public PaycheckList(EntityDHOList dhos) : base(dhos) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Paycheck.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Paycheck(this, "Data", (PaycheckDHO)dho);
        }

        public new Paycheck this[int index]
        {
            get { return (Paycheck)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        // Paychecks raise no saved or deleted events of their own to reload on.
        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return PaycheckDLO.Instance; }
        }
    }
}
