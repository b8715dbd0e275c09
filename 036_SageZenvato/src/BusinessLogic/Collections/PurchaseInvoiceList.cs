using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="PurchaseInvoice"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(PurchaseInvoice))]
    public class PurchaseInvoiceList : ZenvatoEntityList
    {
        public PurchaseInvoiceList()
            : base(new EntityDHOList(new PurchaseInvoiceDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return PurchaseInvoice.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new PurchaseInvoice(this, "Data", (PurchaseInvoiceDHO)dho);
        }

        public int Add(PurchaseInvoice entity)
        {
            return ListInterface.Add(entity);
        }

        public new PurchaseInvoice this[int index]
        {
            get { return (PurchaseInvoice)ListInterface[index]; }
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
            get { return PurchaseInvoiceDLO.Instance; }
        }

        /// <summary>
        /// The purchase invoices of the company (the data layer holds no data source of its own for them):
        /// every row of the DLO's table, unfiltered.
        /// </summary>
        private class PurchaseInvoiceDHODataSource : DHODataSource
        {
            public PurchaseInvoiceDHODataSource() : base(false) { }

            protected override Type ItemType
            {
                get { return typeof(PurchaseInvoiceDHO); }
            }

            protected override EntityDLO DLO
            {
                get { return PurchaseInvoiceDLO.Instance; }
            }
        }
    }
}
