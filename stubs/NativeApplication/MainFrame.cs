// Part of the native application stand-in: the main frame window. Its handle goes to the session
// (SetMainWindowHandle) and to the native main-window stand-in (stubs/NativeHost/window.c), whose
// PostMessage queues a message for this window's thread; the window answers the messages that the
// managed parts post to the main window:
//   5030 close the company, 5057 close and reopen it (then post the message in the high word of wParam
//   with the low word as lParam, as ApplicationSession.CloseAndReopenCompany packs them), 5062 refresh
//   the dashboard, WM_CLOSE close the company and end the program, WM_USER_LAUNCH open the window of
//   070's launch block (LaunchUnmanagedWindow; taken from stubs/NativeHost/launch.c): the customer
//   window (CustomerWindow) for PEGCMD_CUSTOMERCODE, on the block's first ID; the native program's
//   other windows are not stood in for.
// With its handle up it starts the in-product advisor (AdvisorAccess) and the screen automation service
// (045's VelbeVoHost, which takes its requests on this window's thread), and stops them when the handle
// goes; the program runs on without either when it can't start.
// It hosts the dashboard (Sage.Zenvato.UI.Dashboard.NavMgr) as the native dashboard window did: one
// NavMgr, made and initialized when the company first opens, hidden with its panels unloaded when it
// closes, told of the host window's activation, moves and minimizing.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.VelbeVo;

namespace PAWLegacy
{
    public class MainFrame : Form
    {
        public const int ID_CLOSE_COMPANY = 5030;
        public const int ID_CLOSE_OPEN_COMPANY = 5057;
        public const int ID_REFRESH_DASHBOARD = 5062;
        public const int WM_CLOSE = 0x0010;
        public const int WM_USER_LAUNCH = 0x8101;
        public const int PEGCMD_CUSTOMERCODE = 0x800A;

        private const string NativeHost = "libzenvato_nativehost.so";
        private const string NavMgrType = "Sage.Zenvato.UI.Dashboard.NavMgr, Sage.Zenvato.UI";
        private const string WindowManagerType = "Sage.Zenvato.UI.ZenvatoWindowManager, Sage.Zenvato.UI";

        private delegate int PostFunction(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport(NativeHost)]
        private static extern void SetHostMainWindow(IntPtr hwnd, PostFunction function);

        [DllImport(NativeHost)]
        private static extern void SetGlobalPasswordLevels(short level);

        [DllImport(NativeHost)]
        private static extern int TakeUnmanagedMessageParameters(uint value, out int windowType, out int modal, out int focus, IntPtr ids, uint size);

        private readonly PostFunction m_post;
        private bool m_closing;

        public MainFrame()
        {
            Text = "Welvivio";
            Width = 1024;
            Height = 768;
            m_post = Post;
        }

        public int ExitCode { get; internal set; }

        /// <summary>The hosted dashboard, or null while no company is open.</summary>
        public Control Dashboard { get; private set; }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            HostImage.Call("SetMainWindowHandle", Handle.ToInt32());
            SetHostMainWindow(Handle, m_post);
            AdvisorAccess.Start();
            try
            {
                VelbeVoHost.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("The screen automation service did not start: " + ex.Message);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            VelbeVoHost.Stop();
            AdvisorAccess.Stop();
            SetHostMainWindow(IntPtr.Zero, null);
            base.OnHandleDestroyed(e);
        }

        // Called by the native queue on the poster's thread: the message is handled on this window's.
        private int Post(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            if (IsDisposed || !IsHandleCreated)
                return 0;
            BeginInvoke((Action)(() => OnPosted((int)msg, wParam.ToInt64(), lParam.ToInt64())));
            return 1;
        }

        private void OnPosted(int msg, long wParam, long lParam)
        {
            switch (msg)
            {
                case ID_CLOSE_COMPANY:
                    CloseCompany();
                    break;
                case ID_CLOSE_OPEN_COMPANY:
                    CloseCompany();
                    if (OpenCompany())
                    {
                        int next = (int)((wParam >> 16) & 0xFFFF);
                        if (next != 0)
                            Post(Handle, (uint)next, (IntPtr)(wParam & 0xFFFF), IntPtr.Zero);
                    }
                    break;
                case ID_REFRESH_DASHBOARD:
                    RefreshDashboard();
                    break;
                case WM_CLOSE:
                    Close();
                    break;
                case WM_USER_LAUNCH:
                    Launch((uint)wParam);
                    break;
            }
        }

        /// <summary>Opens the window of the launch block that the 32-bit value names.</summary>
        private void Launch(uint parameters)
        {
            const int size = 4096;
            IntPtr ids = Marshal.AllocHGlobal(size);
            try
            {
                int windowType, modal, focus;
                if (TakeUnmanagedMessageParameters(parameters, out windowType, out modal, out focus, ids, size) == 0 || windowType != PEGCMD_CUSTOMERCODE)
                    return;
                CustomerWindow window = new CustomerWindow(Marshal.PtrToStringAnsi(ids));
                if (modal == 0)
                    window.Show(this);
                else
                    using (window)
                        window.ShowDialog(this);
            }
            finally
            {
                Marshal.FreeHGlobal(ids);
            }
        }

        /// <summary>
        /// Opens the command line's company as the native program does: its connection handed to the
        /// business layer, its folder set, its user logged in (without user security the native program
        /// asks for no login and its user has every right; the login dialog is not stood in for, so with
        /// it the user is the blank one, with no right), the company opened, the dashboard loaded.
        /// </summary>
        internal bool OpenCompany()
        {
            string path = WelvivioApp.CompanyPath();
            if (path == null)
            {
                Console.Error.WriteLine("no company " + WelvivioApp.Database + " in the database directory");
                return false;
            }
            HostImage.Call("SetupConnectionInfo", WelvivioApp.Server, WelvivioApp.Database, WelvivioApp.DbUser, WelvivioApp.DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(path);
            SetGlobalPasswordLevels((short)(User.IsUserSecurityEnabled() ? AccessLevel.None : AccessLevel.Full));
            CompanyContext.Instance.OpenCompany();
            Text = "Welvivio - " + WelvivioApp.Database;
            ShowDashboard();
            return true;
        }

        /// <summary>
        /// Closes the company: the business layer hears it (EventDispatch_CloseCompany), the
        /// dashboard unloads its panels and hides, the company database is forgotten.
        /// </summary>
        internal void CloseCompany()
        {
            if (!CompanyContext.Instance.CompanyIsOpen)
                return;
            HostImage.Call("EventDispatch_CloseCompany", 0);
            if (Dashboard != null)
            {
                ((dynamic)Dashboard).UnloadPanels();
                Dashboard.Hide();
            }
            HostImage.Call("ClearDefaultDatabase");
            Text = "Welvivio";
        }

        private void ShowDashboard()
        {
            if (Dashboard == null)
            {
                Dashboard = (Control)Activator.CreateInstance(Type.GetType(NavMgrType, true));
                Dashboard.Visible = false;
                Dashboard.Dock = DockStyle.Fill;
                Controls.Add(Dashboard);
                (Dashboard as IInitializable)?.Initialize();
            }
            Dashboard.Show();
        }

        private void RefreshDashboard()
        {
            if (Dashboard != null && Dashboard.Visible)
                ((dynamic)Dashboard).RefreshData(true);
        }

        /// <summary>
        /// Opens the screen of the DialogID through the window manager, with the arguments the program's
        /// callers open it with: Users and Roles editable with nothing to resume (forceReadOnly, resumeRequired,
        /// as 018's add-user button opens it), the manual activation wizard on the product's serial number
        /// (as 018's ActivationController opens it); any other screen with none.
        /// </summary>
        internal Form OpenScreen(DialogID id)
        {
            object[] args = id == DialogID.UsersAndRoles ? new object[] { false, false }
                : id == DialogID.MANUALACTIVATIONWIZARD ? new object[] { Sage.Zenvato.BusinessLogic.ApplicationLogic.SerialNumberManager.Instance.CurrentSerialNumber }
                : new object[0];
            return (Form)Type.GetType(WindowManagerType, true).GetMethod("LaunchWindow", new[] { typeof(DialogID), typeof(object[]) }).Invoke(null, new object[] { id, args });
        }

        private BaseHostedForm HostedDashboard
        {
            get { return Dashboard != null && Dashboard.Visible ? Dashboard as BaseHostedForm : null; }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            HostedDashboard?.OnHostActivated(1, WindowState == FormWindowState.Minimized);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            HostedDashboard?.OnHostActivated(0, WindowState == FormWindowState.Minimized);
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            HostedDashboard?.OnHostMoved(Left, Top);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (WindowState == FormWindowState.Minimized)
                HostedDashboard?.OnHostMinimize();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel || m_closing)
                return;
            m_closing = true;
            CloseCompany();
            HostImage.Call("WaitForNonCancelableThreadTasks");
            if (Dashboard != null)
            {
                Dashboard.Dispose();
                Dashboard = null;
            }
        }
    }
}
