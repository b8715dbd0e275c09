using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.SageNetwork.UI;
using Sage.Zenvato.UI;
using Xunit;

namespace Sage.Zenvato.SageNetwork.UI.Tests
{
    // A company database of its own (050's schema script, twelve-month periods 2025-2027), opened in the business
    // layer as the program opens it.
    public sealed class NetworkCompany
    {
        public const string Server = "127.0.0.1", Database = "zv_073_network", DbUser = "master", DbPassword = "<database-password>";

        private const string Periods = "INSERT INTO general_gl (acctgmodule, guid, nummonthinyr, currentperiod, calendaryear, periods0frmdate, periods0todate, periods1frmdate, periods1todate, periods2frmdate, periods2todate, periods3frmdate, periods3todate, periods4frmdate, periods4todate, periods5frmdate, periods5todate, periods6frmdate, periods6todate, periods7frmdate, periods7todate, periods8frmdate, periods8todate, periods9frmdate, periods9todate, periods10frmdate, periods10todate, periods11frmdate, periods11todate, periods12frmdate, periods12todate, periods13frmdate, periods13todate, periods14frmdate, periods14todate, periods15frmdate, periods15todate, periods16frmdate, periods16todate, periods17frmdate, periods17todate, periods18frmdate, periods18todate, periods19frmdate, periods19todate, periods20frmdate, periods20todate, periods21frmdate, periods21todate, periods22frmdate, periods22todate, periods23frmdate, periods23todate, periods24frmdate, periods24todate, periods25frmdate, periods25todate, periods26frmdate, periods26todate, periods27frmdate, periods27todate, periods28frmdate, periods28todate, periods29frmdate, periods29todate, periods30frmdate, periods30todate, periods31frmdate, periods31todate, periods32frmdate, periods32todate, periods33frmdate, periods33todate, periods34frmdate, periods34todate, periods35frmdate, periods35todate, periods36frmdate, periods36todate, periods37frmdate, periods37todate, periods38frmdate, periods38todate, periods39frmdate, periods39todate, periods40frmdate, periods40todate, periods41frmdate, periods41todate) VALUES (4, '\\x5a454e5641544f50455249304453a001', 12, 26, 2026, '2025-01-01', '2025-01-31', '2025-02-01', '2025-02-28', '2025-03-01', '2025-03-31', '2025-04-01', '2025-04-30', '2025-05-01', '2025-05-31', '2025-06-01', '2025-06-30', '2025-07-01', '2025-07-31', '2025-08-01', '2025-08-31', '2025-09-01', '2025-09-30', '2025-10-01', '2025-10-31', '2025-11-01', '2025-11-30', '2025-12-01', '2025-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '2026-01-01', '2026-01-31', '2026-02-01', '2026-02-28', '2026-03-01', '2026-03-31', '2026-04-01', '2026-04-30', '2026-05-01', '2026-05-31', '2026-06-01', '2026-06-30', '2026-07-01', '2026-07-31', '2026-08-01', '2026-08-31', '2026-09-01', '2026-09-30', '2026-10-01', '2026-10-31', '2026-11-01', '2026-11-30', '2026-12-01', '2026-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '2027-01-01', '2027-01-31', '2027-02-01', '2027-02-28', '2027-03-01', '2027-03-31', '2027-04-01', '2027-04-30', '2027-05-01', '2027-05-31', '2027-06-01', '2027-06-30', '2027-07-01', '2027-07-31', '2027-08-01', '2027-08-31', '2027-09-01', '2027-09-30', '2027-10-01', '2027-10-31', '2027-11-01', '2027-11-30', '2027-12-01', '2027-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01');";

        public NetworkCompany()
        {
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
                    cmd.ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Database)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()) + Periods +
                    "INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES ('\\x0730730730730730730730730730730a', 'Bellwether Garden Supply', '127.0.0.1', 'zv_073_network');", c))
                    cmd.ExecuteNonQuery();
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
            if (!CompanyContext.Instance.CompanyIsOpen)
                CompanyContext.Instance.OpenCompany();
        }

        private static string Script()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", "company.sql");
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("company.sql");
        }
    }

    // The network sync menu entries, started as the menu starts them: every window they open is noted and closed.
    public class SageNetworkControllerTests : IClassFixture<NetworkCompany>
    {
        private static List<Form> Run(SageNetworkController.SageNetworkWindowID id)
        {
            var forms = new List<Form>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !forms.Contains(f)).ToList())
                    {
                        forms.Add(form);
                        form.Close();
                    }
                };
                timer.Start();
                try { SageNetworkController.ShowSageNetworkUI(id); }
                catch (Exception e) { error = e; }
                timer.Stop();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the menu entry hung");
            Assert.Null(error);
            return forms;
        }

        // Without the plan (the subscription stand-in answers unpaid) neither the setup wizard opens nor does sync now
        // reach the service client: only the no-plan message shows.
        [Theory]
        [InlineData(SageNetworkController.SageNetworkWindowID.SetupWizard)]
        [InlineData(SageNetworkController.SageNetworkWindowID.SyncNow)]
        public void WithoutThePlanOnlyTheNoPlanMessageShows(SageNetworkController.SageNetworkWindowID id)
        {
            var forms = Run(id);

            Assert.IsType<ZenvatoMessageBoxWithLink>(Assert.Single(forms));
        }

        // Disconnecting needs no plan, but a company not connected to the cloud is sent to the cloud sign-in first,
        // which the sign-in stand-in refuses: nothing is disconnected.
        [Fact]
        public void DisconnectSendsAnUnconnectedCompanyToTheSignIn()
        {
            var forms = Run(SageNetworkController.SageNetworkWindowID.DisconnectSageNetwork);

            Assert.Contains(forms, f => f.GetType().Name == "CloudOnboardingWizard");
            Assert.False(Company.Instance.IsCloudOnboarded);
        }
    }
}
