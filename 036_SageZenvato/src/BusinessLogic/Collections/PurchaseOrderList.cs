using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="PurchaseOrder"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(PurchaseOrder))]
    public class PurchaseOrderList : ZenvatoEntityList
    {
        public PurchaseOrderList()
            : base(new EntityDHOList(new PurchaseOrderDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return PurchaseOrder.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new PurchaseOrder(this, "Data", (PurchaseOrderDHO)dho);
        }

        public int Add(PurchaseOrder entity)
        {
            return ListInterface.Add(entity);
        }

        public new PurchaseOrder this[int index]
        {
            get { return (PurchaseOrder)ListInterface[index]; }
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
            get { return PurchaseOrderDLO.Instance; }
        }

        /// <summary>
        /// The purchase orders of the company (the data layer holds no data source of its own for them):
        /// every row of the DLO's table, unfiltered.
        /// </summary>
        private class PurchaseOrderDHODataSource : DHODataSource
        {
            public PurchaseOrderDHODataSource() : base(false) { }

            protected override Type ItemType
            {
                get { return typeof(PurchaseOrderDHO); }
            }

            protected override EntityDLO DLO
            {
                get { return PurchaseOrderDLO.Instance; }
            }
        }
    }
}
