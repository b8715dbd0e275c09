using Sage.Zenvato.InternetProducts.SyncUtils;

namespace Sage.Zenvato.InternetProducts
{
    /// <summary>
    /// The part of ZenvatoApp that joins the running program's automation application: created with
    /// the singleton, its events forwarded through the m_ptApp_* handlers, released on shutdown; and
    /// the export calls that fill an export adapter.
    /// </summary>
    partial class ZenvatoApp
    {
        private ZenvatoApp()
        {
            m_ptApp = new Interop.WelvivioServer.ApplicationClass();
            m_ptApp.OnImportPost += m_ptApp_OnImportPost;
            m_ptApp.OnImportPostEx += m_ptApp_OnImportPostEx;
            m_ptApp.OnCompanyClose += m_ptApp_OnCompanyClose;
            m_ptApp.OnUnloadPage += m_ptApp_OnUnloadPage;
            m_ptApp.OnNavigate += m_ptApp_OnNavigate;
            m_ptApp.OnChangeSystemDate += m_ptApp_OnChangeSystemDate;
            m_ptApp.OnModalRequest += m_ptApp_OnModalRequest;
            m_ptApp.OnShutdown += m_ptApp_OnShutdown;
        }

        private void ReleaseComObjects()
        {
            if (m_ptApp != null)
            {
                m_ptApp.OnImportPost -= m_ptApp_OnImportPost;
                m_ptApp.OnImportPostEx -= m_ptApp_OnImportPostEx;
                m_ptApp.OnCompanyClose -= m_ptApp_OnCompanyClose;
                m_ptApp.OnUnloadPage -= m_ptApp_OnUnloadPage;
                m_ptApp.OnNavigate -= m_ptApp_OnNavigate;
                m_ptApp.OnChangeSystemDate -= m_ptApp_OnChangeSystemDate;
                m_ptApp.OnModalRequest -= m_ptApp_OnModalRequest;
                m_ptApp.OnShutdown -= m_ptApp_OnShutdown;
                utils.SafeComRelease(m_ptApp);
                m_ptApp = null;
            }
            lock (lockObj)
            {
                if (s_Instance == this)
                    s_Instance = null;
            }
        }

        public void DoSilentExport(Interop.WelvivioServer.PeachImportExportObjects SyncViewID, IExportAdapter adapter)
        {
            m_ptApp.DoSilentExport(SyncViewID, adapter);
        }

        public void DoSilentExportByGUID(int SyncViewID, IExportAdapter adapter, string keyXml)
        {
            m_ptApp.DoSilentExportByGUID((Interop.WelvivioServer.PeachImportExportObjects)SyncViewID, adapter, keyXml);
        }
    }
}
