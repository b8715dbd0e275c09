using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    public partial class CustomerCreditMemoList
    {
        public CustomerCreditMemoList(bool wantsPages, bool async)
            : base(new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.CustomerCreditMemoDHODataSource(async)), wantsPages)
        {
        }
    }
}
