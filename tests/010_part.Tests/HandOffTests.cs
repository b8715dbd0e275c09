using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.Open;
using Sage.Zenvato.UI.Open;
using Sage.Zenvato.UI.Dashboard;
using Sage.Zenvato.UI.ListView;
using Sage.Zenvato.UI.Tasks.ProcessFlow;
using Xunit;
using static MFCNet.Tests.NativeSide;

namespace MFCNet.Tests
{
    [Collection("Host")]
    public class HandOffTests
    {
        // The native side's own string object (its characters pointer), from the host stand-in.
        [DllImport("libzenvato_nativehost.so")] private static extern IntPtr ConstructStringFromChars(IntPtr s, string text);
        [DllImport("libzenvato_nativehost.so")] private static extern void DestroyString(IntPtr s);

        // The host's Customers command: the Customers list opens through the window manager on the
        // open company's customers.
        [Fact]
        public void CustomerListViewOpensOnTheCompanysCustomers()
        {
            OpenCompany.Sql("DELETE FROM customers; DELETE FROM contacts; " +
                "INSERT INTO customers (customerrecordnumber, customerid, customer_bill_name, guid) VALUES (5, 'CHAPMAN', 'Chapman Landscaping', decode(md5('CHAPMAN'), 'hex')); " +
                "INSERT INTO contacts (customerrecord, isprimarycontact, companyname) VALUES (5, 1, 'Chapman Landscaping')");

            Call("ShowCustomerListView");
            CustomerListView list = Application.OpenForms.OfType<CustomerListView>().Single();
            try
            {
                PumpUntil(() => list.Grid.DataSource != null);
                Assert.Equal(new[] { "CHAPMAN" }, list.Controller.Data.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["CustomerID"]).Trim()));
                Assert.Equal(1, list.Grid.Rows.Count);
            }
            finally
            {
                list.Close();
            }
        }

        // A maintenance window asked for by a user without the right is refused with the
        // access-denied message (6595), and no window opens.
        [Fact]
        public void MaintenanceWindowIsRefusedToAUserWithoutTheRight()
        {
            User clerk = new User();
            clerk.Name = "Clerk10";
            clerk.SetHashAndSalt("Garden42");
            clerk.SetFullAccess();
            clerk.Roles[0].SetAccessLevel(PermissionType.Vendors, AccessLevel.None);
            clerk.Save();
            Assert.True(CompanyContext.Instance.LoginUser("Clerk10", "Garden42"));
            try
            {
                int before = Application.OpenForms.Count;
                Func<string> said = AnswerNextMessageBox();
                Call("ShowVendorMaintenance", "BAKER", false);
                Assert.Equal(Sage.Zenvato.Common.ResourceManager.Instance.GetString("6595") ?? string.Empty, said());
                Assert.Equal(before, Application.OpenForms.Count);
            }
            finally
            {
                CompanyContext.Instance.LogoutCurrentUser();
            }
        }

        // The dashboard window of the host: made, it hosts a new NavMgr (hidden until the host shows
        // it) and forwards the host's moves to it; hidden, it keeps the NavMgr and lets go of the
        // hosted form; destroyed, the NavMgr is disposed. Made as the start menu's window, it hosts
        // a Startmenu, disposed with the window.
        [Fact]
        public void DashboardWindowHostsTheNavMgr()
        {
            IntPtr wnd = Object(144);      // CDashboardWnd: hosted form at 128, NavMgr at 132, start menu at 136, mode at 140 (0: NavMgr)
            Call("NavMgrHandle_Construct", wnd + 128);
            Call("NavMgrHandle_Construct", wnd + 132);
            Call("StartmenuHandle_Construct", wnd + 136);

            Assert.True((bool)Call("CDashboardWnd_CreateHostedForm", wnd));
            var nav = (NavMgr)Call("NavMgrHandle_Deref", wnd + 132);
            Assert.Same(nav, Call("HostedFormHandle_Get", wnd + 128));
            Assert.False(nav.Visible);
            Assert.False((bool)Call("CDashboardWnd_IsLoaded", wnd));
            int moves = 0;
            nav.Move += (s, e) => moves++;
            Call("CDashboardWnd_OnMove", wnd, 10, 20);
            Assert.Equal(1, moves);

            Call("CDashboardWnd_Hide", wnd);
            Assert.Null(Call("HostedFormHandle_Get", wnd + 128));
            Assert.Same(nav, Call("NavMgrHandle_Get", wnd + 132));
            Assert.False(nav.IsDisposed);

            Call("CDashboardWnd_OnDestroy", wnd);
            Assert.True(nav.IsDisposed);
            Assert.Null(Call("NavMgrHandle_Get", wnd + 132));

            Marshal.WriteInt32(wnd + 140, 1);   // the start menu's window
            Assert.True((bool)Call("CDashboardWnd_CreateHostedForm", wnd));
            var start = (Startmenu)Call("StartmenuHandle_Get", wnd + 136);
            Assert.Same(start, Call("HostedFormHandle_Get", wnd + 128));
            Call("CDashboardWnd_OnDestroy", wnd);
            Assert.True(start.IsDisposed);
            Assert.Null(Call("StartmenuHandle_Get", wnd + 136));
            Call("HostedFormHandle_Destruct", wnd + 128);
            Call("NavMgrHandle_Destruct", wnd + 132);
            Call("StartmenuHandle_Destruct", wnd + 136);
        }

        // The process-flow (Track It) panel of a transaction window, hosted in the native window's
        // control site: the host reads the panel's least size, and when the transaction is deleted
        // its tracking status goes with it.
        [Fact]
        public void ProcessFlowHostDropsTheStatusOfADeletedTransaction()
        {
            OpenCompany.Sql("DELETE FROM statusnote; DELETE FROM statuscode; " +
                "INSERT INTO statuscode (statusname, statustype, sequence, defaultselection, instructions) VALUES ('Awaiting approval', 26, 1, 1, 'Send for approval'), ('Shipped', 26, 2, 0, 'Bill the customer'); " +
                "INSERT INTO statusnote (statusnotekey, postorder, statusid, notes, createdby) SELECT '\\x0a0b0c0d0e0f10111213141516171819', 7, recordnumber, 'Left the dock', 'Sam' FROM statuscode WHERE statusname = 'Shipped'");
            using (var panel = new ProcessFlowPanel())
            {
                panel.InitializeController(IntPtr.Zero, IntPtr.Zero, StatusCodeType.TRACK_IT_SALESINVOICE);
                panel.MinimumSize = new System.Drawing.Size(320, 180);
                IntPtr host = Object(8), wrapper = Object(120), site = Object(248);
                Marshal.WriteInt32(host, (int)wrapper.ToInt64());          // CProcessFlowHost: its form wrapper
                Marshal.WriteInt32(wrapper + 116, (int)site.ToInt64());    // the wrapper's control site
                Hold(site + 244, new CWinFormsEventsHelper { m_pControl = panel });

                IntPtr size = Object(8);
                Call("CProcessFlowHost_GetMinimumSize", host, size);
                Assert.Equal(320, Marshal.ReadInt32(size));
                Assert.Equal(180, Marshal.ReadInt32(size + 4));

                Assert.Equal(1L, Convert.ToInt64(OpenCompany.Sql("SELECT COUNT(*) FROM statusnote WHERE postorder = 7")));
                Call("CProcessFlowHost_DeleteTracking", host, 7);
                Assert.Equal(0L, Convert.ToInt64(OpenCompany.Sql("SELECT COUNT(*) FROM statusnote WHERE postorder = 7")));
            }
        }

        // The QuickBooks conversion's log: opened on the user's log file, it takes the native side's
        // lines and, per table, a summary of the dates and amounts adjusted; closed, the file is whole.
        [Fact]
        public void ConversionLogWritesTheUsersLog()
        {
            string file = Path.Combine(Path.GetTempPath(), "zv010-conversion-" + Guid.NewGuid().ToString("N") + ".log");
            IntPtr log = Object(4), text = Object(8);
            ConstructStringFromChars(text, file);
            Call("CConversionLog_Open", log, text);
            DestroyString(text);
            ConstructStringFromChars(text, "Converting customers");
            Call("ud", log, text);
            DestroyString(text);
            Call("CConversionLog_NoteDecimalAdjustment", log);
            Call("CConversionLog_NoteDecimalAdjustment", log);
            Call("CConversionLog_NoteDateAdjustment", log);
            ConstructStringFromChars(text, "Customers");
            Assert.True((bool)Call("CConversionLog_WriteAdjustmentsToUserLog", log, text));
            Assert.False((bool)Call("CConversionLog_WriteAdjustmentsToUserLog", log, text));
            DestroyString(text);
            Call("CConversionLog_Close", log);

            Assert.Equal(new[] { "Converting customers", "Customers data was reviewed.  1 dates and 2 amounts were found with possible invalid data." },
                         File.ReadAllLines(file));
            File.Delete(file);
        }

        // The host's Open Previous Company: the company chosen in the dialog comes back as its name
        // (into the host's buffer) and its folder (a buffer the host then owns), and whether to open
        // it with the local login is kept for the host to ask.
        [Fact]
        public void OpenRecentGivesTheChosenCompany()
        {
            OpenRecentDialog.RecentCompanies.Clear();
            OpenRecentDialog.RecentCompanies.Add(new CompanyPathInfo { Name = "Bellwether Garden Supply", Path = "/data/bellwether/" });
            EventHandler idle = null;
            idle = (s, e) =>
            {
                OpenRecentDialog dialog = Application.OpenForms.OfType<OpenRecentDialog>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                Application.Idle -= idle;
                dialog.Controls.OfType<CheckBox>().Single().Checked = true;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            Application.Idle += idle;

            IntPtr name = Object(260);
            IntPtr folder = Pointer(Call("ShowOpenRecentDialog", name));
            Assert.Equal("Bellwether Garden Supply", Marshal.PtrToStringAnsi(name));
            Assert.Equal("/data/bellwether/", Marshal.PtrToStringAnsi(folder));
            Assert.True((bool)Call("GetUseLocalLogin"));
        }

        // Passwords the native log-in hands over: a new salt is written back for the hash, and the
        // same data with the kept salt hashes the same; a user's name and password are checked
        // (0, or the error of the check that failed: never 0 for an unknown user).
        [Fact]
        public void PasswordsAreSaltedHashedAndChecked()
        {
            IntPtr salt = Object(89);
            IntPtr first = Pointer(Call("yn", "Garden42", salt, true));
            string saltText = Marshal.PtrToStringAnsi(salt);
            Assert.False(string.IsNullOrEmpty(saltText));
            IntPtr again = Pointer(Call("yn", "Garden42", salt, false));
            IntPtr other = Pointer(Call("yn", "Garden43", salt, false));
            Assert.Equal(Marshal.PtrToStringAnsi(first), Marshal.PtrToStringAnsi(again));
            Assert.NotEqual(Marshal.PtrToStringAnsi(first), Marshal.PtrToStringAnsi(other));
            Assert.Equal(saltText, Marshal.PtrToStringAnsi(salt));
            Marshal.FreeHGlobal(first);
            Marshal.FreeHGlobal(again);
            Marshal.FreeHGlobal(other);

            User keeper = new User();
            keeper.Name = "Keeper10";
            keeper.SetHashAndSalt("Garden42");
            keeper.SetFullAccess();
            keeper.Save();
            Assert.Equal(0, (int)Call("yl", "Keeper10", "Garden42"));
            Assert.Equal((int)UserValidationException.ErrorType.Blank, (int)Call("yl", "Keeper10", ""));
            Assert.NotEqual(0, (int)Call("yl", "Nobody10", "Garden42"));
        }

        // The password the native log-in keeps is handed back whole, also past a character above
        // ASCII (here Latin-1 byte 0xFC, u with diaeresis).
        [Fact]
        public void KeptPasswordKeepsCharactersAboveAscii()
        {
            byte[] typed = System.Text.Encoding.GetEncoding(28591).GetBytes("Gr\u00fcn42\0");
            IntPtr native = Object(typed.Length);
            Marshal.Copy(typed, 0, native, typed.Length);
            IntPtr kept = Object(64);
            Call("yj", native);
            Call("yk", kept);
            byte[] back = new byte[typed.Length];
            Marshal.Copy(kept, back, 0, back.Length);
            Assert.Equal(typed, back);
        }
    }
}
