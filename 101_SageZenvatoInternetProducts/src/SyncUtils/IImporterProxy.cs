/*
 * Declares a COM contract for fetching the shared txPAWImp importer and releasing it.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [Guid("604C9263-4AD3-4106-90EA-80E125CA7CB7")]
    public interface IImporterProxy
    {
        [DispId(1)]
        txPAWImp getImporter();

        [DispId(2)]
        void ReleaseInstance();
    }
}
