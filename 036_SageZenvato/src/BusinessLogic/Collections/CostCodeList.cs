using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of the business entity CostCode (the company's CostCodeDHODataSource rows).</summary>
    [BindableEntityList(typeof(CostCode))]
    public class CostCodeList : ZenvatoEntityList
    {
        public CostCodeList() : base(new EntityDHOList(new CostCodeDHODataSource())) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return CostCode.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new CostCode(this, "Data", (CostCodeDHO)dho);
        }

        public new CostCode this[int index]
        {
            get { return (CostCode)base.ListInterface[index]; }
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
            get { return CostCodeDLO.Instance; }
        }
    }
}
