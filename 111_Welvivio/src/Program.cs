using System;
using System.Windows.Forms;
using PAWLegacy;

namespace Welvivio
{
    /// <summary>
    /// The main program's managed start: it registers the login class objects of the COM local server
    /// (suspended, then resumed together), installs the message filter that passes the native
    /// windows' messages to the native application, and runs the native application, whose main
    /// window's loop is the program's message loop; when that ends the class objects are revoked.
    /// </summary>
    static class Program
    {
        public static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        public static readonly Guid IID_IDispatch = new Guid("00020400-0000-0000-C000-000000000046");

        [STAThread]
        static int Main(string[] args)
        {
            uint loginCookie = Register(typeof(CLogIn), new LogInFactory());
            uint selectorCookie = Register(typeof(CLogInSelector), new LogInSelectorFactory());
            SafeNativeMethods.CoResumeClassObjects();
            try
            {
                Application.AddMessageFilter(new ManagedMessageFilter());
                return WelvivioApp.Run(args);
            }
            finally
            {
                SafeNativeMethods.CoRevokeClassObject(selectorCookie);
                SafeNativeMethods.CoRevokeClassObject(loginCookie);
            }
        }

        private static uint Register(Type coclass, object factory)
        {
            Guid clsid = coclass.GUID;
            uint cookie;
            int hr = SafeNativeMethods.CoRegisterClassObject(ref clsid, factory,
                (uint)SafeNativeMethods.CLSCTX.CLSCTX_LOCAL_SERVER,
                (uint)(SafeNativeMethods.REGCLS.REGCLS_MULTIPLEUSE | SafeNativeMethods.REGCLS.REGCLS_SUSPENDED),
                out cookie);
            if (hr < 0)
                throw new System.Runtime.InteropServices.COMException("CoRegisterClassObject " + coclass.Name, hr);
            return cookie;
        }
    }
}
