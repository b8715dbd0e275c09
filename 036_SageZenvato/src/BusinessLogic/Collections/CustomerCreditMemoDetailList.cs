using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="CustomerCreditMemoDetail"/> entities over the DHO list its parent holds.
    /// </summary>
    public class CustomerCreditMemoDetailList : ZenvatoEntityList, System.Collections.Generic.IEnumerable<CustomerCreditMemoDetail>
    {
        public CustomerCreditMemoDetailList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return CustomerCreditMemoDetail.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new CustomerCreditMemoDetail(this, "Data", (CustomerCreditMemoDetailDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(CustomerCreditMemoDetail entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(CustomerCreditMemoDetail entity)
        {
            ListInterface.Remove(entity);
        }

        public new CustomerCreditMemoDetail this[int index]
        {
            get { return (CustomerCreditMemoDetail)ListInterface[index]; }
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
            get { return CustomerCreditMemoDetailDLO.Instance; }
        }

        // The entities in list order, for the LINQ callers (069).
        System.Collections.Generic.IEnumerator<CustomerCreditMemoDetail> System.Collections.Generic.IEnumerable<CustomerCreditMemoDetail>.GetEnumerator()
        {
            foreach (CustomerCreditMemoDetail entity in (System.Collections.IEnumerable)this) yield return entity;
        }
    }
}
