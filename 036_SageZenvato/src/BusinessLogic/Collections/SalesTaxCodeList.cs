using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity SalesTaxCode (012's tax upload loads them all).</summary>
    [BindableEntityList(typeof(SalesTaxCode))]
    public class SalesTaxCodeList : ZenvatoEntityList
    {
        public SalesTaxCodeList() : base(new EntityDHOList(new SalesTaxCodeDHODataSource())) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return SalesTaxCode.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new SalesTaxCode(this, "Data", (SalesTaxCodeDHO)dho);
        }

        public new SalesTaxCode this[int index]
        {
            get { return (SalesTaxCode)base.ListInterface[index]; }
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
            get { return SalesTaxCodeDLO.Instance; }
        }
    }
}
