using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    public partial class AccountList
    {
        /// <summary>
        /// The account with the given Guid, looked up by the list's keyed interface (as the other
        /// Guid-keyed lists do); 018's DashboardsMemoryMapHelper ranks accounts by Guid and reads them back.
        /// </summary>
        public Account GetByKey(System.Guid guid)
        {
            return (Account)KeyedDataListInterface[new KeyInfo<System.Guid>(guid)];
        }
    }
}
