/*
 * ActiveX control that offers a hosting page string encoding helpers, a message box, a folder-path
 * lookup and access to the host application objects. CreateObject and the three object properties
 * all call CheckSecurity first. That check allows only pages loaded through file: or from a host
 * equal to, or a subdomain of, one of the listed domains; anything else gets E_ACCESSDENIED. The
 * three host objects are created on first access, cached in fields, and released in Dispose.
 * IObjectSafety queries are passed to ObjectSafetyHelper.
 */
using Sage.Zenvato.InternetProducts.PawWebLib.Forms;
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    [ProgId("InternetProducts33.PawWeb")]
    [Guid(COMInterfaceDefs.PawWebGuid)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPawWeb))]
    public class PawWeb : ActiveXControlBase, IPawWeb, IObjectSafety
    {
        /// <summary>
        /// Each field stays null until its property is first read and is then reused for the life
        /// of the control.
        /// </summary>
        private HostAppClass m_HostApp;
        private PTToday m_PTToday;
        private AppObjClass m_AppObjClass;

        protected override void Dispose(bool disposing)
        {
            // The cached objects are released only on the explicit dispose path, not when called
            // from a finalizer.
            if (disposing)
            {
                utils.SafeComRelease(m_HostApp);
                utils.SafeComRelease(m_PTToday);
                utils.SafeComRelease(m_AppObjClass);
            }
            base.Dispose(disposing);
        }

        private void CheckSecurity()
        {
            if (!IsSecureHost())
            {
                throw new COMException("Insecure Host", (int)HRESULT.E_ACCESSDENIED);
            }
        }

        /// <summary>
        /// Any exception from reading the document location or comparing hosts is swallowed and
        /// leaves isLocal false, so a failure denies access rather than allowing it.
        /// </summary>
        private bool IsSecureHost()
        {
            bool isLocal = false;
            try
            {
                GetOwningDocumentLocation(out string protocol, out string host);
                // The comparison ignores case, so a protocol of "FILE:" also counts as local.
                isLocal = string.Compare(protocol, "file:", true) == 0;
                if (!isLocal)
                {
                    StringCollection trustedDomains = new StringCollection();
                    // Please ensure this is the list of all trusted domains.
                    trustedDomains.Add("zenvato.com");
                    trustedDomains.Add("sage.com");
                    trustedDomains.Add("teltatix.com");

                    foreach (string domain in trustedDomains)
                    {
                        // The leading dot forces a real subdomain. "shop.sage.com" passes through
                        // the suffix test, "evilsage.com" fails it, and "sage.com.example.org"
                        // fails both tests.
                        isLocal = host.Equals(domain, StringComparison.OrdinalIgnoreCase)
                            || host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase);
                        if (isLocal)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return isLocal;
        }

        public string HTMLEncode(string value)
        {
            return HttpUtility.HtmlEncode(value);
        }

        public string HTMLDecode(string value)
        {
            return HttpUtility.HtmlDecode(value);
        }

        public string URLEncode(string value)
        {
            return HttpUtility.UrlEncode(value);
        }

        public string URLDecode(string value)
        {
            return HttpUtility.UrlDecode(value);
        }

        /// <summary>
        /// A null or empty title becomes "Sage 50". The help overload is used when a help file is
        /// given or HelpContext is positive; for example, a null HelpFile with HelpContext 0 takes
        /// the short overload.
        /// </summary>
        public int MsgBox(string Msg, int Buttons, string Title, string HelpFile, int HelpContext)
        {
            if (string.IsNullOrEmpty(Title))
            {
                Title = "Sage 50";
            }
            int rt = 0;
            if (string.IsNullOrEmpty(HelpFile) && HelpContext <= 0)
            {
                rt = VbMessageBox.Show(Msg, Buttons, Title);
            }
            else
            {
                rt = VbMessageBox.Show(Msg, Buttons, Title, HelpFile, HelpContext);
            }
            return rt;
        }

        /// <summary>
        /// The security check runs before the ProgID lookup, so an insecure host is refused even
        /// for unknown ProgIDs. An unregistered ProgID returns null instead of throwing.
        /// </summary>
        public object CreateObject(string ProgID)
        {
            object obj = null;
            CheckSecurity();
            Type type = Type.GetTypeFromProgID(ProgID);
            if (type != null)
            {
                obj = Activator.CreateInstance(type);
            }
            return obj;
        }

        public IHostApp HostApp
        {
            get
            {
                CheckSecurity();
                // The security check runs on every read, not only when the object is first
                // created.
                if (m_HostApp == null)
                {
                    m_HostApp = new HostAppClass();
                }
                return m_HostApp;
            }
        }

        public IAppObj PAWApp
        {
            get
            {
                CheckSecurity();
                if (m_AppObjClass == null)
                {
                    m_AppObjClass = new AppObjClass();
                }
                return m_AppObjClass;
            }
        }


        public IPTToday PTToday
        {
            get
            {
                CheckSecurity();
                if (m_PTToday == null)
                {
                    m_PTToday = new PTToday();
                }
                return m_PTToday;
            }
        }

        [DllImport("shfolder.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);

        /// <summary>
        /// The 260-character buffer matches MAX_PATH, which SHGetFolderPath expects. It is called
        /// with no owner window, no token (the current user) and flags 0, and the buffer text is
        /// returned as is.
        /// </summary>
        public string GetUserDirectory(int CsidlValue)
        {
            StringBuilder path = new StringBuilder(260);
            int result = SHGetFolderPath(IntPtr.Zero, CsidlValue, IntPtr.Zero, 0, path);
            return path.ToString();
        }

        /// <summary>
        /// Both IObjectSafety methods pass straight through to the shared ObjectSafetyHelper.
        /// </summary>
        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            return ObjectSafetyHelper.GetInterfaceSafetyOptions(ref riid, out pdwSupportedOptions, out pdwEnabledOptions);
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return ObjectSafetyHelper.SetInterfaceSafetyOptions(ref riid, dwOptionSetMask, dwEnabledOptions);
        }
    }
}
