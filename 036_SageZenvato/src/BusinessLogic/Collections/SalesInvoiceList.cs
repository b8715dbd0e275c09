using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>A list of <see cref="SalesInvoice"/> entities (all of the company's), to which new ones are added and saved.</summary>
    [BindableEntityList(typeof(SalesInvoice))]
    public partial class SalesInvoiceList : ZenvatoEntityList
    {
        public SalesInvoiceList()
            : base(new EntityDHOList(new SalesInvoiceDHODataSource()))
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return SalesInvoice.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new SalesInvoice(this, "Data", (SalesInvoiceDHO)dho);
        }

        public int Add(SalesInvoice entity)
        {
            return ListInterface.Add(entity);
        }

        public new SalesInvoice this[int index]
        {
            get { return (SalesInvoice)ListInterface[index]; }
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
            get { return SalesInvoiceDLO.Instance; }
        }

        /// <summary>
        /// The sales invoices of the company (the data layer holds no data source of its own for them):
        /// every row of the DLO's table, unfiltered.
        /// </summary>
        private partial class SalesInvoiceDHODataSource : DHODataSource
        {
            public SalesInvoiceDHODataSource() : base(false) { }

            protected override Type ItemType
            {
                get { return typeof(SalesInvoiceDHO); }
            }

            protected override EntityDLO DLO
            {
                get { return SalesInvoiceDLO.Instance; }
            }
        }
    }
}
