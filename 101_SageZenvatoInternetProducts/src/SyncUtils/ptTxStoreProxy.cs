/*
 * Gives COM clients the shared txStoreAdapter without holding state of its own. getAdapter returns
 * txStoreAdapter.Instance, and ReleaseInstance forwards to txStoreAdapter.ReleaseInstance, as
 * WebSyncWiz also does after its dialog.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.Zenvato.InternetProducts.SyncUtils;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [GuidAttribute("7907BBA2-F40F-4224-BE91-D8CFBFF9180D")]
    [ProgId("InternetProducts25.ptTxStoreProxy")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IptTxStoreProxy))]
    public class ptTxStoreProxy : IptTxStoreProxy
    {
        public ptTxStoreProxy()
            : base()
        {
        }

        public txStoreAdapter getAdapter()
        {
            return (txStoreAdapter.Instance);
        }

        public void ReleaseInstance()
        {
            txStoreAdapter.ReleaseInstance();
        }


    }
}
