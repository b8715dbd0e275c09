using System;
using System.IO;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Tasks.ProcessFlow;
using Xunit;

namespace TrackIt
{
    // The Track It panel of the sales invoice window, over a company database of its own (050's
    // schema script) holding two sales invoice statuses and the status note of invoice 7.
    public class TrackItPanelTests
    {
        private const string Database = "zv_117_trackit";
        private const string Admin = "Host=127.0.0.1;Database=postgres;Username=master;Password=<database-password>";

        private static void Execute(NpgsqlConnection c, string sql)
        {
            using (var cmd = new NpgsqlCommand(sql, c))
                cmd.ExecuteNonQuery();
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

        [Fact]
        public void PanelShowsTheInvoiceStatus()
        {
            using (var c = new NpgsqlConnection(Admin))
            {
                c.Open();
                Execute(c, "DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database);
            }
            NpgsqlConnection.ClearAllPools();
            long shipped;
            using (var c = new NpgsqlConnection(Admin.Replace("Database=postgres", "Database=" + Database)))
            {
                c.Open();
                Execute(c, File.ReadAllText(Script()));
                Execute(c, "INSERT INTO company (guid, companyname) VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Bellwether Garden Supply')");
                Execute(c, "INSERT INTO statuscode (statusname, statustype, sequence, defaultselection, instructions) VALUES " +
                           "('Awaiting approval', 26, 1, 1, 'Send for approval'), ('Shipped', 26, 2, 0, 'Bill the customer')");
                Execute(c, "INSERT INTO statusnote (statusnotekey, postorder, statusid, notes, createdby) " +
                           "SELECT '\\x0a0b0c0d0e0f10111213141516171819', 7, recordnumber, 'Left the dock', 'Sam' FROM statuscode WHERE statusname = 'Shipped'");
                using (var cmd = new NpgsqlCommand("SELECT recordnumber FROM statuscode WHERE statusname = 'Shipped'", c))
                    shipped = (long)cmd.ExecuteScalar();
            }
            CompanyContext.Instance.SetupConnectionStringInfo("127.0.0.1", Database, "master", "<database-password>", "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
            if (!CompanyContext.Instance.CompanyIsOpen)
                CompanyContext.Instance.OpenCompany();

            using (var panel = new ProcessFlowPanel())
            {
                panel.InitializeController(IntPtr.Zero, IntPtr.Zero, StatusCodeType.TRACK_IT_SALESINVOICE);
                int defaultStatus = panel.StatusCodeRecordNumber;
                panel.LoadRecord(7);

                // A new invoice starts at the default status; the saved one shows its own.
                Assert.NotEqual((int)shipped, defaultStatus);
                Assert.Equal((int)shipped, panel.StatusCodeRecordNumber);
                Assert.False(panel.HasChanges());
            }
        }
    }
}
