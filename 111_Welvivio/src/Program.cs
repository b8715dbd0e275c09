using System;
using System.Windows.Forms;
using MelmeNex.Core;
using MelmeNex.Monitor.Public;
using MelmeNex.Rules;
using MelmeNex.WindowTracking;
using PAWLegacy;
using Sage.Zenvato.BusinessLogic;

namespace Welvivio
{
    /// <summary>
    /// The main program's managed start: it registers the login class objects of the COM local server
    /// (suspended, then resumed together), installs the message filter that passes the native
    /// windows' messages to the native application, and runs the native application, whose main
    /// window's loop is the program's message loop; when that ends the class objects are revoked.
    /// Before the native application runs, the start sets the advisor going on the UI thread (see
    /// StartAdvisor); it is shut down when the loop ends.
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
                StartAdvisor();
                return WelvivioApp.Run(args);
            }
            finally
            {
                StopAdvisor();
                SafeNativeMethods.CoRevokeClassObject(selectorCookie);
                SafeNativeMethods.CoRevokeClassObject(loginCookie);
            }
        }

        /// <summary>
        /// The advisor in the program: the advisor system reads its settings (AdvisorSettings.xml beside
        /// the program) with the program's public key token as the signer of its plug-ins, gets the rule
        /// engine and the window-tracking engine, and watches this (the UI) thread's window messages;
        /// each company opened becomes its context, with the logged-in user. The program runs on without
        /// the advisor when it can't start.
        /// </summary>
        private static void StartAdvisor()
        {
            try
            {
                AdvisorSystem advisor = AdvisorSystem.Instance;
                advisor.SetPublicKeyToken(typeof(Program).Assembly.GetName().GetPublicKeyToken());
                advisor.Initialize();
                AdvisorComponentBase[] engines = { new RuleEngine(), new WindowTrackingEngine() };
                foreach (AdvisorComponentBase engine in engines)
                {
                    advisor.AddEngine(engine);
                    engine.Start();
                }
                ((IWinMsgReturnMonitor)advisor.ApplicationMonitor).SetMonitoringOnCurrentUiThread();
                ((IWinMsgReturnMonitor)advisor.ApplicationMonitor).StartMonitoring();
                CompanyContext.Instance.CompanyOpened += OnCompanyOpened;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("The advisor did not start: " + e.Message);
            }
        }

        private static void OnCompanyOpened(object sender, CompanyOpenedEventArgs e)
        {
            AdvisorSystem.Instance.SetContext(CompanyContext.Instance.CompanyGuid.ToString(), CompanyContext.Instance.CurrentUser.UserID);
        }

        private static void StopAdvisor()
        {
            CompanyContext.Instance.CompanyOpened -= OnCompanyOpened;
            AdvisorSystem.Instance.Shutdown();
            AdvisorSystem.ResetAdvisorInstance();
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
