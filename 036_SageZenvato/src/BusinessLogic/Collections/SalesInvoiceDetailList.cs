using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="SalesInvoiceDetail"/> entities over the DHO list its parent holds.
    /// </summary>
    public partial class SalesInvoiceDetailList : ZenvatoEntityList, System.Collections.Generic.IEnumerable<SalesInvoiceDetail>
    {
        public SalesInvoiceDetailList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return SalesInvoiceDetail.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new SalesInvoiceDetail(this, "Data", (SalesInvoiceDetailDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(SalesInvoiceDetail entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(SalesInvoiceDetail entity)
        {
            ListInterface.Remove(entity);
        }

        public new SalesInvoiceDetail this[int index]
        {
            get { return (SalesInvoiceDetail)ListInterface[index]; }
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
            get { return SalesInvoiceDetailDLO.Instance; }
        }

        // The entities in list order, for the LINQ callers (069).
        System.Collections.Generic.IEnumerator<SalesInvoiceDetail> System.Collections.Generic.IEnumerable<SalesInvoiceDetail>.GetEnumerator()
        {
            foreach (SalesInvoiceDetail entity in (System.Collections.IEnumerable)this) yield return entity;
        }
    }
}
