/*
 * Gives COM clients the shared txPAWImp without holding state of its own. getImporter returns
 * txPAWImp.Instance, and ReleaseInstance forwards to txPAWImp.ReleaseInstance.
 */
using System.Runtime.InteropServices;
using Sage.Zenvato.InternetProducts.SyncUtils;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{

    [GuidAttribute("D038C4F9-F8F3-497F-B445-48E199572C6A")]
    [ProgId("InternetProducts25.ImporterProxy")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IImporterProxy))]
    public class ImporterProxy : IImporterProxy
    {
        public ImporterProxy()
            : base()
        {
        }

        public txPAWImp getImporter()
        {
            return ( txPAWImp.Instance);
        }

        public void ReleaseInstance()
        {
            txPAWImp.ReleaseInstance();
        }
    }
}
