using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="CashReceiptDetail"/> entities over the DHO list its parent holds.
    /// </summary>
    public class CashReceiptDetailList : ZenvatoEntityList, System.Collections.Generic.IEnumerable<CashReceiptDetail>
    {
        public CashReceiptDetailList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return CashReceiptDetail.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new CashReceiptDetail(this, "Data", (CashReceiptDetailDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(CashReceiptDetail entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(CashReceiptDetail entity)
        {
            ListInterface.Remove(entity);
        }

        public new CashReceiptDetail this[int index]
        {
            get { return (CashReceiptDetail)ListInterface[index]; }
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
            get { return CashReceiptDetailDLO.Instance; }
        }

        // The entities in list order, for the LINQ callers (069).
        System.Collections.Generic.IEnumerator<CashReceiptDetail> System.Collections.Generic.IEnumerable<CashReceiptDetail>.GetEnumerator()
        {
            foreach (CashReceiptDetail entity in (System.Collections.IEnumerable)this) yield return entity;
        }
    }
}
