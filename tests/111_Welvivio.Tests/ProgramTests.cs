using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using PAWLegacy;
using Sage.Zenvato.BusinessLogic;
using Xunit;

namespace Welvivio.Tests
{
    [Collection("TestCompany")]
    public class ProgramTests
    {
        [DllImport("libzenvato_nativehost.so")]
        private static extern int PostMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        private static readonly Assembly Program = typeof(DB_ServerUtils).Assembly;

        // The program started on the test company: the session is up with the main window, the
        // company open, the dashboard loaded; a posted WM_CLOSE ends it.
        [Fact]
        public void StartsOnTheTestCompanyWithTheDashboard()
        {
            bool open = false, dashboard = false, mainWindow = false;
            int exit = -1;
            Exception failure = null;
            EventHandler started = (s, e) =>
            {
                MainFrame frame = (MainFrame)s;
                open = CompanyContext.Instance.CompanyIsOpen;
                dashboard = frame.Dashboard != null && frame.Dashboard.Visible;
                object window = Type.GetType("Sage.Zenvato.UI.ApplicationSession, Sage.Zenvato.UI", true)
                    .GetProperty("MainWindow").GetValue(null);
                mainWindow = window != null && ((System.Windows.Forms.IWin32Window)window).Handle == frame.Handle;
                PostMessage(frame.Handle, MainFrame.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            };
            WelvivioApp.Started += started;
            Thread thread = new Thread(() =>
            {
                try { exit = (int)Program.EntryPoint.Invoke(null, new object[] { new[] { TestCompany.Database } }); }
                catch (TargetInvocationException e) { failure = e.InnerException; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            bool ended = thread.Join(TimeSpan.FromMinutes(2));
            WelvivioApp.Started -= started;
            Assert.True(ended);
            Assert.Null(failure);
            Assert.Equal(0, exit);
            Assert.True(mainWindow);
            Assert.True(open);
            Assert.True(dashboard);
            Assert.False(CompanyContext.Instance.CompanyIsOpen);
        }

        // The login class objects that the start registers: no aggregation; the login for its
        // interface, IDispatch or IUnknown, always the one shared login; any other interface E_NOINTERFACE.
        [Fact]
        public void LoginClassObjectsHandOutTheSharedLogin()
        {
            Sage.Zenvato.UI.IClassFactory factory = (Sage.Zenvato.UI.IClassFactory)Activator.CreateInstance(Program.GetType("Welvivio.LogInFactory", true));
            Guid unknown = new Guid("00000000-0000-0000-C000-000000000046"), other = Guid.NewGuid();
            IntPtr p;
            Assert.Equal(unchecked((int)0x80040110), Assert.Throws<COMException>(() => factory.CreateInstance((IntPtr)1, ref unknown, out p)).ErrorCode);
            factory.CreateInstance(IntPtr.Zero, ref unknown, out p);
            Assert.Same(CLogIn.Instance, Marshal.GetObjectForIUnknown(p));
            Marshal.Release(p);
            Assert.Equal(unchecked((int)0x80004002), Assert.Throws<COMException>(() => factory.CreateInstance(IntPtr.Zero, ref other, out p)).ErrorCode);
        }
    }
}
