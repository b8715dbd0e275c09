using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using BelviVanController = Sage.Zenvato.BelviVan.UI.BelviVanController;
using BelviVanAuthorizeDialog = Sage.Zenvato.BelviVan.UI.BelviVanAuthorizeDialog;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Import.QuickBooks.UI;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Xunit;

namespace Welvivio.Tests
{
    // The host's hand-offs that the program's screens reach through 070, on the program started by its Main.
    [Collection("TestCompany")]
    public class HandOffTests
    {
        private readonly TestCompany m_company;

        public HandOffTests(TestCompany company)
        {
            m_company = company;
        }

        private static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control c in parent.Controls)
                if ((c is T t && (match == null || match(t)) ? t : Find(c, match)) is T found)
                    return found;
            return null;
        }

        // Browse on the company page, and the file typed into the file dialog it opens.
        private static void Browse(Control page, string file)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
                    if (Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown) is ComboBox name && Find<Button>(dialog, b => b.Text == "Open") is Button open)
                    {
                        timer.Stop();
                        name.Text = file;
                        open.PerformClick();
                    }
            };
            timer.Start();
            Find<Button>(page, b => b.Text == "Browse").PerformClick();
            timer.Dispose();
        }

        private static string Records(string entity, string fields)
        {
            return string.Concat(fields.Split(';').Select(r => "<" + entity + ">" + string.Concat(r.Split(',').Select(f => f.Split('=')).Select(f => "<" + f[0] + ">" + f[1] + "</" + f[0] + ">")) + "</" + entity + ">"));
        }

        // A company file as README describes it: <name>.qbw and each entity's records beside it.
        private string SourceCompany()
        {
            string dir = Path.Combine(m_company.Folder, "source");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Acme.qbw"), "<QuickBooksCompany Version=\"2012\" />");
            const string Account = "Inactive=F,Key=", Dates = ",Date=2026-12-05T00:00:00";
            var files = new[]
            {
                ("Company", Records("Company", "CompanyName=Acme Landscaping,LegalName=Acme Landscaping LLC,FiscalMonth=1,StateCount=0")),
                ("ChartOfAccount", Records("ChartOfAccount", Account + "1,AccountNumber=1000,Name=Checking,AccountType=Bank;" + Account + "2,AccountNumber=1100,Name=Receivables,AccountType=AcctRec;" +
                    Account + "3,AccountNumber=4000,Name=Landscaping Income,AccountType=Income;" + Account + "4,AccountNumber=6000,Name=Supplies,AccountType=Expense;" +
                    Account + "5,AccountNumber=2000,Name=Payables,AccountType=AcctPay;" + Account + "6,AccountNumber=3900,Name=Retained Earnings,AccountType=Equity,SpecialAccount=RetEarnings")),
                ("CustomerJob", Records("CustomerJob", "Key=7,Name=Pinewood,CompanyName=Pinewood Estates,Parent=0,NestLevel=0,Balance=0,CreditLimit=0,CustomerType=0,JobType=0,JobStart=2012-01-01T00:00:00,JobProjectedEnd=2012-01-01T00:00:00,JobActualEnd=2012-01-01T00:00:00,SalesRepKey=0,TaxItem=0,Terms=0,InActive=F")),
                ("Invoices", Records("TranDocs", "Key=100,TransactionType=Invoice,DocumentNumber=1001,CustomerMessage=0,FirstLink=0,FirstTransaction=1000,SalesRepKey=0,ShipmentMethod=0,Terms=0,ShipDate=2026-12-05T00:00:00" + Dates) +
                    Records("TranLines", "Key=1000,Line=0,DocumentMain=T,Account=2,AccountType=AcctRec,Amount=250,NextTransaction=1001;Key=1001,Line=1,DocumentMain=F,Account=3,AccountType=Income,Amount=-250,NextTransaction=0"
                        .Replace("Key=", "Document=100,TransactionType=Invoice,DocumentNumber=1001,Due=2026-12-31T00:00:00,Entity=7,EntityType=CustJob,AccountAsset=0,AccountCOGS=0,DebitCOGS=0,Item=0,ItemCount=0,InvoicedCount=0,ReceivedCount=0,IsClosed=F,PaymentMethod=0,SalesTaxKey=0" + Dates + ",Key="))),
            };
            foreach (var (entity, records) in files)
                File.WriteAllText(Path.Combine(dir, "Acme." + entity + ".xml"), "<Data>" + records + "</Data>");
            return Path.Combine(dir, "Acme.qbw");
        }

        private static object Scalar(string database, string sql)
        {
            using (var c = new NpgsqlConnection("Host=127.0.0.1;Username=master;Password=<database-password>;Database=" + database))
            using (var cmd = new NpgsqlCommand(sql, c))
            {
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        // 010's Help (the customer-support page) as the native menu calls it: the tracked address on the redirect
        // server, built with the host's encrypted-string object, goes to the desktop's opener (here one that notes it).
        [Fact]
        public void HelpOpensTheTrackedSupportPage()
        {
            string opener = Path.Combine(m_company.Folder, "opener"), opened = Path.Combine(opener, "opened"), path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(opener);
            File.WriteAllText(Path.Combine(opener, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(opener, "xdg-open")).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", opener + ":" + path);
            try
            {
                ProgramTests.RunProgram(frame => Assembly.Load("MFCNet").GetType("Module1", true).GetMethod("LaunchCustomerSupportLearnMore", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            Assert.True(SpinWait.SpinUntil(() => File.Exists(opened) && new FileInfo(opened).Length > 0, TimeSpan.FromSeconds(10)));
            Assert.StartsWith("http://127.0.0.1/redirect?go=CustSupLearnMore&eparams=", File.ReadAllText(opened));
        }

        // The conversion wizard, opened by its DialogID, walked with its Next button: the host makes the
        // new company (its folder, engine name and database), opens it in place of the test company, and
        // posts the converted journals; the close box on "Conversion Complete" closes it and the company.
        [Fact]
        public void ConversionMakesAndOpensTheConvertedCompany()
        {
            string source = SourceCompany(), folder = null, database = null;
            bool closed = false;
            ProgramTests.RunProgram(frame =>
            {
                Form wizard = Application.OpenForms.OfType<ConversionWizard>().Single();
                Wizard steps = Find<Wizard>(wizard);
                Button next = new[] { steps.Button1, steps.Button2, steps.Button3, steps.Button4 }.First(b => b.Text.Contains("Next"));
                for (DateTime end = DateTime.Now.AddMinutes(2); steps.CurrentPage.Title != "Conversion Complete" && DateTime.Now < end; Thread.Sleep(20))
                {
                    SelectCompanyPageControl select = Find<SelectCompanyPageControl>(steps.CurrentPage);
                    if (select != null && select.QBCompanyFileName.Length == 0)
                        Browse(select, source);
                    if (next.Visible && next.Enabled)
                        next.PerformClick();
                    Application.DoEvents();
                }
                folder = CompanyContext.Instance.CompanyDataPath;
                database = File.ReadAllLines(Path.Combine(m_company.Folder, "dbnames.cfg")).Last().Split('\t')[0];
                wizard.Close();
                Application.DoEvents();
                closed = wizard.IsDisposed && !frame.IsDisposed && !CompanyContext.Instance.CompanyIsOpen;
            }, "QuickBooksConversionWizard");
            try
            {
                Assert.True(closed);
                Assert.Equal(Path.Combine(m_company.Folder, "acmlanll"), folder.TrimEnd('/'));
                Assert.Equal("Acme Landscaping LLC", Scalar(database, "SELECT companyname FROM company"));
                Assert.Equal("Pinewood Estates", Scalar(database, "SELECT customer_bill_name FROM customers WHERE customerid = 'Pinewood'"));
                Assert.Equal(1L, Scalar(database, "SELECT COUNT(*) FROM jrnlhdr WHERE reference = '1001' AND trxisposted = 1"));
            }
            finally
            {
                NpgsqlConnection.ClearAllPools();
                Scalar("postgres", "DROP DATABASE IF EXISTS \"" + database + "\" WITH (FORCE)");
            }
        }

        // 012's entry as the native menu calls it on the open company: the host first closes the windows
        // over the main window, then the link's set-up starts with the service's sign-in.
        [Fact]
        public void OnlineLedgerSetUpClosesTheOpenWindowsFirst()
        {
            Form screen = null;
            bool signIn = false;
            ProgramTests.RunProgram(frame =>
            {
                screen = ZenvatoWindowManager.LaunchWindow(DialogID.CustomerListView);
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.OfType<BelviVanAuthorizeDialog>().ToList())
                    {
                        signIn = !screen.Visible;
                        timer.Stop();
                        dialog.Close();
                    }
                };
                timer.Start();
                BelviVanController.ShowBelviVanUI(BelviVanController.BelviVanWindowID.SetupWizard);
                timer.Dispose();
            });
            Assert.True(screen.IsDisposed);
            Assert.True(signIn);
        }

        // 010's cash-flow hand-off as the native menu calls it on the test company (no users, so no user
        // security): the logged-in user has every right, so the window's rights checks pass, the host
        // posts the company's unposted journal first and the cash-flow window opens on the forecast's ID.
        [Fact]
        public void CashFlowHandOffPostsTheUnpostedJournalFirst()
        {
            Scalar(TestCompany.Database, "INSERT INTO jrnlhdr (reference, trxisposted) VALUES ('CF-51', 0)");
            string opened = null;
            ProgramTests.RunProgram(frame =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != frame).ToList().ForEach(f => { opened = (f as Sage.Zenvato.UI.CashFlow.CashFlowEditView)?.SDE.Text ?? opened; f.Close(); });
                timer.Start();
                IntPtr id = Marshal.StringToHGlobalAnsi("CF-1");
                Assembly.Load("MFCNet").GetType("Module1", true).GetMethod("ShowCashFlowView", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { id, true });
                Marshal.FreeHGlobal(id);
                timer.Dispose();
            });
            Assert.Equal(1L, Scalar(TestCompany.Database, "SELECT COUNT(*) FROM jrnlhdr WHERE reference = 'CF-51' AND trxisposted = 1"));
            Assert.Equal("CF-1", opened);
        }
    }
}
