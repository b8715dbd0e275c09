using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    public partial class SalesInvoiceList
    {
        public SalesInvoiceList(bool wantsPages, bool async)
            : base(new EntityDHOList(new SalesInvoiceDHODataSource(async)), wantsPages)
        {
        }

        private partial class SalesInvoiceDHODataSource
        {
            public SalesInvoiceDHODataSource(bool async) : base(async) { }
        }
    }
}
