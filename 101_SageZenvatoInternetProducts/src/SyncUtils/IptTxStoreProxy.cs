/*
 * Declares a COM contract for fetching the shared txStoreAdapter and releasing it.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [Guid("1946469A-7697-4FFD-81FF-699109D1F201")]
    public interface IptTxStoreProxy
    {
        [DispId(1)]
        txStoreAdapter getAdapter();

        [DispId(2)]
        void ReleaseInstance();
    }
}
