using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="CashDisbursementDetail"/> entities over the DHO list its parent holds.
    /// </summary>
    [BindableEntityList(typeof(CashDisbursementDetail))]
    public class CashDisbursementDetailList : ZenvatoEntityList
    {
        public CashDisbursementDetailList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return CashDisbursementDetail.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new CashDisbursementDetail(this, "Data", (CashDisbursementDetailDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(CashDisbursementDetail entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(CashDisbursementDetail entity)
        {
            ListInterface.Remove(entity);
        }

        public new CashDisbursementDetail this[int index]
        {
            get { return (CashDisbursementDetail)ListInterface[index]; }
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
            get { return CashDisbursementDetailDLO.Instance; }
        }
    }
}
