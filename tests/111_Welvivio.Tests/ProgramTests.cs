using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MelmeNex.Core;
using PAWLegacy;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Welvivio.Tests
{
    [Collection("TestCompany")]
    public class ProgramTests
    {
        [DllImport("libzenvato_nativehost.so")]
        private static extern int PostMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        private static readonly Assembly Program = typeof(DB_ServerUtils).Assembly;

        private static void Post(MainFrame frame, int msg)
        {
            if (frame.IsHandleCreated)
                PostMessage(frame.Handle, (uint)msg, IntPtr.Zero, IntPtr.Zero);
        }

        private static object Ui(string type, string member, params object[] args)
        {
            Type t = Type.GetType(type + ", Sage.Zenvato.UI", true);
            PropertyInfo p = t.GetProperty(member);
            return p != null ? p.GetValue(null) : t.GetMethod(member).Invoke(null, args);
        }

        // Runs the program's Main on the test company (and the screen given) on a thread of its own;
        // once it has started, onStarted runs on its main window's thread and ends it with WM_CLOSE.
        internal static void RunProgram(Action<MainFrame> onStarted, params string[] dialog)
        {
            int exit = -1;
            Exception failure = null;
            EventHandler started = (s, e) =>
            {
                try { onStarted((MainFrame)s); }
                finally { Post((MainFrame)s, MainFrame.WM_CLOSE); }
            };
            WelvivioApp.Started += started;
            Thread thread = new Thread(() =>
            {
                try { exit = (int)Program.EntryPoint.Invoke(null, new object[] { new[] { TestCompany.Database }.Concat(dialog).ToArray() }); }
                catch (TargetInvocationException e) { failure = e.InnerException; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            bool ended = thread.Join(TimeSpan.FromMinutes(2));
            WelvivioApp.Started -= started;
            Assert.True(ended);
            Assert.Null(failure);
            Assert.Equal(0, exit);
            Assert.False(CompanyContext.Instance.CompanyIsOpen);
        }

        // Started on the test company: the session is up with the program's main window, the company
        // open, the dashboard loaded, the in-product advisor watching the program's windows with its
        // rule engine, the bubble action (which 018's advice menu item asks for) registered and the
        // advisor's usage data loaded from the open company, the advisor system's rule and
        // window-tracking engines running, the licence seats (in the global database that the start hands
        // over) answered by the free ones: none of zero, the one taken, then none free; a posted WM_CLOSE
        // closes the company and ends the program, and the advisor with it.
        [Fact]
        public void StartsOnTheTestCompanyWithTheDashboard()
        {
            bool session = false, open = false, dashboard = false, inProduct = false, bubble = false, usage = false;
            List<AdvisorComponentBase> engines = null;
            string[] running = null;
            bool[] seats = null;
            RunProgram(frame =>
            {
                IWin32Window main = (IWin32Window)Ui("Sage.Zenvato.UI.ApplicationSession", "MainWindow");
                session = main != null && main.Handle == frame.Handle;
                open = CompanyContext.Instance.CompanyIsOpen;
                dashboard = frame.Dashboard != null && frame.Dashboard.Visible;
                var manager = Sage.Zenvato.UI.Advisor.InProductAdvisor.Instance?.Manager;
                inProduct = manager != null && manager.GetAdvisorRegistrationProvider() != null;
                bubble = MelmeNex.Old.ActionServiceMetaFactory.Instance.RequestService("BubbleAction") is MelmeNex.Old.UI.BubbleActionService;
                usage = SpinWait.SpinUntil(() => Sage.Zenvato.Common.IsoStorage.LearningGuideSettings.Instance.Loaded, TimeSpan.FromSeconds(30));
                engines = Engines().ToList();
                running = engines.Where(e => e.CurrentState == AdvisorComponentBase.State.Running || e.CurrentState == AdvisorComponentBase.State.EngineRunning).Select(e => e.GetType().Name).ToArray();
                seats = new[] { LicenseSessionManager.IsAnySessionAvailableEnv(1), LicenseSessionManager.AcquireSessionEnv("Admin", 0), LicenseSessionManager.AcquireSessionEnv("Admin", 1), LicenseSessionManager.IsAnySessionAvailableEnv(1) };
                LicenseSessionManager.ReleaseSessionEnv("Admin");
            });
            Assert.True(session);
            Assert.True(open);
            Assert.True(dashboard);
            Assert.True(inProduct);
            Assert.True(bubble);
            Assert.True(usage);
            Assert.Equal(new[] { "RuleEngine", "WindowTrackingEngine" }, running);
            Assert.Equal(new[] { true, false, true, false }, seats);
            Assert.All(engines, e => Assert.Equal(AdvisorComponentBase.State.Shutdown, e.CurrentState));
        }

        private static IEnumerable<AdvisorComponentBase> Engines()
        {
            return (IEnumerable<AdvisorComponentBase>)typeof(AdvisorSystem).GetField("EngineList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdvisorSystem.Instance);
        }

        // The messages posted to the main window: 5030 closes the company and hides the dashboard,
        // 5057 closes and reopens it, 5062 refreshes the dashboard.
        [Fact]
        public void CompanyClosesAndReopensThroughPostedMessages()
        {
            List<bool> seen = new List<bool>();
            RunProgram(frame =>
            {
                Post(frame, MainFrame.ID_CLOSE_COMPANY);
                frame.BeginInvoke((Action)(() => seen.Add(CompanyContext.Instance.CompanyIsOpen || frame.Dashboard.Visible)));
                Post(frame, MainFrame.ID_CLOSE_OPEN_COMPANY);
                Post(frame, MainFrame.ID_REFRESH_DASHBOARD);
                frame.BeginInvoke((Action)(() => seen.Add(CompanyContext.Instance.CompanyIsOpen && frame.Dashboard.Visible)));
            });
            Assert.Equal(new[] { false, true }, seen);
        }

        // With a DialogID on the command line the program opens that screen through the window manager and
        // goes on: the partner picker's load builds its tracked address on the host's encrypted-string object.
        [Fact]
        public void OpensTheScreenOfTheDialogID()
        {
            Type screen = null;
            bool goesOn = false;
            RunProgram(frame =>
            {
                screen = Application.OpenForms.Cast<Form>().Where(f => f != frame).Select(f => f.GetType()).FirstOrDefault();
                frame.BeginInvoke((Action)(() => goesOn = true));
            }, "RecommenderSelection");
            Assert.Equal(Ui("Sage.Zenvato.UI.ZenvatoWindowManager", "FindWindowType", DialogID.RecommenderSelection), screen);
            Assert.True(goesOn);
        }

        // The window lookup by DialogID, in a domain of its own where no part is loaded yet (another test's
        // lookup loads the whole folder): 115's manual activation wizard is found among the program folder's assemblies.
        [Fact]
        public void FindsTheScreenOfAPartNotYetLoaded()
        {
            AppDomain domain = AppDomain.CreateDomain("lookup", null, AppDomain.CurrentDomain.SetupInformation);
            domain.DoCallBack(FindActivationWizard);
            Assert.Equal("Sage.Zenvato.Activation.ManualActivationWizard", domain.GetData("found"));
        }

        private static void FindActivationWizard()
        {
            bool loaded = AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "Sage.Zenvato.Activation");
            AppDomain.CurrentDomain.SetData("found", loaded ? "loaded before" : ((Type)Ui("Sage.Zenvato.UI.ZenvatoWindowManager", "FindWindowType", DialogID.MANUALACTIVATIONWIZARD))?.FullName);
        }

        // The class objects that the start registers: no aggregation; a login selector for its
        // interface, IDispatch or IUnknown; any other interface E_NOINTERFACE.
        [Fact]
        public void ClassObjectsHandOutTheirObjectsForTheirInterfaces()
        {
            Sage.Zenvato.UI.IClassFactory factory = (Sage.Zenvato.UI.IClassFactory)Activator.CreateInstance(Program.GetType("Welvivio.LogInSelectorFactory", true));
            Guid unknown = new Guid("00000000-0000-0000-C000-000000000046"), other = Guid.NewGuid();
            IntPtr p;
            Assert.Equal(unchecked((int)0x80040110), Assert.Throws<COMException>(() => factory.CreateInstance((IntPtr)1, ref unknown, out p)).ErrorCode);
            factory.CreateInstance(IntPtr.Zero, ref unknown, out p);
            Assert.IsType<CLogInSelector>(Marshal.GetObjectForIUnknown(p));
            Marshal.Release(p);
            Assert.Equal(unchecked((int)0x80004002), Assert.Throws<COMException>(() => factory.CreateInstance(IntPtr.Zero, ref other, out p)).ErrorCode);
            // The selectors write to the console when finalized: let that happen while it is open.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
