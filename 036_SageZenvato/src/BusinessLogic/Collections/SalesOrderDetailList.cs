using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// A list of <see cref="SalesOrderDetail"/> entities over the DHO list its parent holds.
    /// </summary>
    public class SalesOrderDetailList : ZenvatoEntityList
    {
        public SalesOrderDetailList(EntityDHOList dhos) : base(dhos)
        {
        }

        protected override System.Enum EnumFromPropertyName(string propertyName)
        {
            return SalesOrderDetail.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new SalesOrderDetail(this, "Data", (SalesOrderDetailDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            // The DHO list was made over a data source bound to the parent's DHO.
        }

        public int Add(SalesOrderDetail entity)
        {
            return ListInterface.Add(entity);
        }

        public void Remove(SalesOrderDetail entity)
        {
            ListInterface.Remove(entity);
        }

        public new SalesOrderDetail this[int index]
        {
            get { return (SalesOrderDetail)ListInterface[index]; }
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
            get { return SalesOrderDetailDLO.Instance; }
        }
    }
}
