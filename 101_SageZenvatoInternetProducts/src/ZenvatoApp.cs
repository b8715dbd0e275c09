using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.InternetProducts.Properties;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Sage.Zenvato.InternetProducts
{
    /// <summary>
    /// General event delegates
    /// </summary>
    // A repeat of the delegates in Delegates.cs (the same signatures); that copy is built.
#if ZENVATOAPP_DELEGATES_REPEAT
    public delegate void VoidDelegate();
    public delegate void ShortDelegate(short nCommand);
    public delegate void ChangeSystemDateDelegate(DateTime dtSystemDate);
    public delegate void OnImportPostExDelegate(int lResultCode, ref object pvarKey, ref string pResponse);
    public delegate void OnImportPostDelegate(int lPostOrder, ref string pResponse);
    public delegate void IntDelegate(int nCommand);
#endif

    /// <summary>
    /// General wrapper for CAD ApApplication class (server.app).
    /// Guaranteed one instance repository-wide.
    /// </summary>
    partial class ZenvatoApp
    {
        public enum CancelImportOptions
        {
            cio_CancelNoSave = 0,
            cio_CancelAsk = 1,
            cio_CancelNoSaveCloseWindow = 2,
            cio_CancelAskCloseWindow = 3
        }

        #region Private & protected definitions

        /// <summary>
        /// sole instance of this singleton class
        /// </summary>
        private static ZenvatoApp s_Instance = null;
        private static object lockObj = new object();

        /// <summary>
        /// class instance of the Sage.Zenvato.Application
        /// </summary>
        private Interop.WelvivioServer.Application m_ptApp;

        #endregion

        #region Public properties
        /// <summary>
        /// Main (singleton) class instance
        /// </summary>
        public static ZenvatoApp Instance
        {
            get
            {
                try
                {
                    System.Threading.Monitor.Enter(lockObj);

                    if (s_Instance == null)
                    {
                        s_Instance = new ZenvatoApp();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(lockObj);
                }

                return s_Instance;
            }
        }

        public static void ReleaseInstance()
        {
            if (s_Instance != null)
            {
                s_Instance.ReleaseComObjects();
            }
        }

        /// <summary>
        /// returns reference to Zenvato.Application.
        /// </summary>
        public Interop.WelvivioServer.IApplication PAWApp
        {
            get { return m_ptApp; }
        }

        public string ApplicationPath
        {
            get
            {
                return m_ptApp.ApplicationPath;
            }
        }

        public string DataPath
        {
            get
            {
                return m_ptApp.DataPath;
            }
        }

        public void OpenCompany(string company)
        {
            m_ptApp.OpenCompany(company);
        }

        public string ProductVersion
        {
            get
            {
                return m_ptApp.ProductVersion.TrimEnd('T', 'E');
            }
        }

        public string HelpPath
        {
            get
            {
                return m_ptApp.HelpPath;
            }
        }

        public string CompanyPath
        {
            get
            {
                return m_ptApp.CompanyPath;
            }
        }

        public bool GetServiceFinalDateAndStatus(string sService, ref string sStatus, ref DateTime val)
        {
            sStatus = string.Empty;

            Interop.WelvivioServer.PeachObsoleteStatusType nStatus = Interop.WelvivioServer.PeachObsoleteStatusType.ObsoleteStatus_Active;
            m_ptApp.GetServiceFinalDateAndStatus(sService, ref nStatus, ref val);

            switch (nStatus)
            {
                case Interop.WelvivioServer.PeachObsoleteStatusType.ObsoleteStatus_Obsolete: sStatus = "O"; break;
                case Interop.WelvivioServer.PeachObsoleteStatusType.ObsoleteStatus_Retired: sStatus = "R"; break;
            }

            return (!String.IsNullOrEmpty(sStatus));
        }

        public bool HasFullImportExportRights
        {
            get
            {
                return (m_ptApp.GetUserAccessLevel(Interop.WelvivioServer.WelvivioPermissionTaskType.DA_PermissionTask_CtrCanPostImport) != Interop.WelvivioServer.WelvivioAccessLevel.DA_AccessLevel_None);
            }
        }

        public bool CompanyIsOpen
        {
            get { return m_ptApp.CompanyIsOpen; }
        }


        public int GetSyncViewIDFromName(string tag)
        {
            return (int)m_ptApp.GetSyncViewIDFromName(tag);
        }

        public void DoSilentImport(int SyncViewID, string xmlInstance, out string Response, out Object value)
        {
            m_ptApp.DoSilentImport((Interop.WelvivioServer.PeachImportExportObjects)SyncViewID, xmlInstance, out Response, out value);
        }

        public int GetBusObjIDFromName(string tag)
        {
            return (int)m_ptApp.GetBusObjIDFromName(tag);
        }

        public void OpenWindow(int BusObjID, Object key)
        {
            m_ptApp.OpenWindow((Interop.WelvivioServer.PeachBusObjects)BusObjID, key);
        }

        public void CancelImportWithDisplay(CancelImportOptions opt)
        {
            m_ptApp.CancelImportWithDisplay((int)opt);
        }

        public void DoSilentImportWithDisplay(int SyncViewID, string xmlInstance, out string Response, out Object value, int parent)
        {
            m_ptApp.DoSilentImportWithDisplay((Interop.WelvivioServer.PeachImportExportObjects)SyncViewID, xmlInstance, out Response, out value, parent);
        }

        public void ShowHelp(string HelpFile, int ContextID)
        {
            PAWHelp.ShowOurHelp(this.PAWApp.HWND, ContextID);
        }

        /// <summary>
        /// translates raw object string automation message into event
        /// </summary>
        /// <param name="lPostOrder"></param>
        /// <param name="pResponse"></param>
        protected void m_ptApp_OnImportPost(int lPostOrder, ref string pResponse)
        {
            if (OnImportPost != null)
                OnImportPost(lPostOrder, ref pResponse);
        }

        protected void m_ptApp_OnImportPostEx(int lResultCode, ref object pvarKey, ref string pResponse)
        {
            if (OnImportPostEx != null)
                OnImportPostEx(lResultCode, ref pvarKey, ref pResponse);
        }

        /// <summary>
        /// translates raw object string automation message into event
        /// </summary>
        protected void m_ptApp_OnCompanyClose()
        {
            if (OnCompanyClose != null)
                OnCompanyClose();
        }

        /// <summary>
        /// translates raw object string automation message into event
        /// </summary>
        protected void m_ptApp_OnUnloadPage()
        {
            if (OnUnloadPage != null)
                OnUnloadPage();
        }

        /// <summary>
        /// translates raw object string automation message into event
        /// </summary>
        /// <param name="nCommand"></param>
        protected void m_ptApp_OnNavigate(short nCommand)
        {
            if (OnNavigate != null)
                OnNavigate(nCommand);
        }

        /// <summary>
        /// translates raw object string automation message into event
        /// </summary>
        /// <param name="dtSystemDate"></param>
        protected void m_ptApp_OnChangeSystemDate(DateTime dtSystemDate)
        {
            if (OnChangeSystemDate != null)
                OnChangeSystemDate(dtSystemDate);
        }

        protected void m_ptApp_OnModalRequest(int lFlags)
        {
            if (OnModalRequest != null)
                OnModalRequest(lFlags);
        }

        /// <summary>
        /// translates raw object string automation message into event
        /// </summary>
        protected void m_ptApp_OnShutdown()
        {
            if (OnShutDown != null)
                OnShutDown();

            this.ReleaseComObjects();
        }

        #endregion

        #region events
        /// <summary>
        /// Fired when a Company is closed
        /// </summary>
        public event VoidDelegate OnCompanyClose;

        /// <summary>
        /// Fired when a CAD unload page message is received
        /// </summary>
        public event VoidDelegate OnUnloadPage;

        /// <summary>
        /// Fired when the app shutdown message is received
        /// </summary>
        public event VoidDelegate OnShutDown;

        /// <summary>
        /// Fired when a command message is sent from the app
        /// </summary>
        public event ShortDelegate OnNavigate;

        /// <summary>
        /// Fired when the date has been changed
        /// </summary>
        public event ChangeSystemDateDelegate OnChangeSystemDate;

        /// <summary>
        /// Import & Export Event fired after posting
        /// </summary>
        public event OnImportPostExDelegate OnImportPostEx;
        /// <summary>
        /// Import & Export Event fired after posting
        /// </summary>
        public event OnImportPostDelegate OnImportPost;

        public event IntDelegate OnModalRequest;
        #endregion

        private string CheckValue(string value)
        {
            System.Byte[] encodedData = System.Convert.FromBase64String(value);
            System.IO.MemoryStream temp = new System.IO.MemoryStream();
            SymmetricAlgorithm sAlg = SymmetricAlgorithm.Create();
            System.Byte[] rgbIV = Encoding.ASCII.GetBytes(Resources.Val1);
            System.Byte[] rgbKey = Encoding.ASCII.GetBytes(Resources.Val2);
            CryptoStream decStream = new CryptoStream(temp, sAlg.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            decStream.Write(encodedData, 0, encodedData.Length);
            decStream.Close();
            return System.Text.Encoding.UTF8.GetString(temp.ToArray());
        }
    }
}
