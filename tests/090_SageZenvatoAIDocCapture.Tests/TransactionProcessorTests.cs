using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Npgsql;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using Privolia.AIDocCapture.Model;
using Sage.Extraction.Api;
using Sage.Extraction.Client;
using Sage.Extraction.Model;
using Sage.Zenvato.AIDocCapture.TransactionProcessor;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Sage.Zenvato.AIDocCapture.Tests
{
    // A company database of its own (050's schema script, twelve-month periods 2025-2027), opened in the business
    // layer as the program opens it.
    public sealed class AIDocCompany
    {
        public const string Server = "127.0.0.1", Database = "zv_090_aidoc", DbUser = "master", DbPassword = "<database-password>";

        private const string Periods = "INSERT INTO general_gl (acctgmodule, guid, nummonthinyr, currentperiod, calendaryear, periods0frmdate, periods0todate, periods1frmdate, periods1todate, periods2frmdate, periods2todate, periods3frmdate, periods3todate, periods4frmdate, periods4todate, periods5frmdate, periods5todate, periods6frmdate, periods6todate, periods7frmdate, periods7todate, periods8frmdate, periods8todate, periods9frmdate, periods9todate, periods10frmdate, periods10todate, periods11frmdate, periods11todate, periods12frmdate, periods12todate, periods13frmdate, periods13todate, periods14frmdate, periods14todate, periods15frmdate, periods15todate, periods16frmdate, periods16todate, periods17frmdate, periods17todate, periods18frmdate, periods18todate, periods19frmdate, periods19todate, periods20frmdate, periods20todate, periods21frmdate, periods21todate, periods22frmdate, periods22todate, periods23frmdate, periods23todate, periods24frmdate, periods24todate, periods25frmdate, periods25todate, periods26frmdate, periods26todate, periods27frmdate, periods27todate, periods28frmdate, periods28todate, periods29frmdate, periods29todate, periods30frmdate, periods30todate, periods31frmdate, periods31todate, periods32frmdate, periods32todate, periods33frmdate, periods33todate, periods34frmdate, periods34todate, periods35frmdate, periods35todate, periods36frmdate, periods36todate, periods37frmdate, periods37todate, periods38frmdate, periods38todate, periods39frmdate, periods39todate, periods40frmdate, periods40todate, periods41frmdate, periods41todate) VALUES (4, '\\x5a454e5641544f50455249304453a001', 12, 26, 2026, '2025-01-01', '2025-01-31', '2025-02-01', '2025-02-28', '2025-03-01', '2025-03-31', '2025-04-01', '2025-04-30', '2025-05-01', '2025-05-31', '2025-06-01', '2025-06-30', '2025-07-01', '2025-07-31', '2025-08-01', '2025-08-31', '2025-09-01', '2025-09-30', '2025-10-01', '2025-10-31', '2025-11-01', '2025-11-30', '2025-12-01', '2025-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '2026-01-01', '2026-01-31', '2026-02-01', '2026-02-28', '2026-03-01', '2026-03-31', '2026-04-01', '2026-04-30', '2026-05-01', '2026-05-31', '2026-06-01', '2026-06-30', '2026-07-01', '2026-07-31', '2026-08-01', '2026-08-31', '2026-09-01', '2026-09-30', '2026-10-01', '2026-10-31', '2026-11-01', '2026-11-30', '2026-12-01', '2026-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '2027-01-01', '2027-01-31', '2027-02-01', '2027-02-28', '2027-03-01', '2027-03-31', '2027-04-01', '2027-04-30', '2027-05-01', '2027-05-31', '2027-06-01', '2027-06-30', '2027-07-01', '2027-07-31', '2027-08-01', '2027-08-31', '2027-09-01', '2027-09-30', '2027-10-01', '2027-10-31', '2027-11-01', '2027-11-30', '2027-12-01', '2027-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01');";

        public AIDocCompany()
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
                    "INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES ('\\x0900900900900900900900900900900a', 'Bellwether Garden Supply', '127.0.0.1', 'zv_090_aidoc');", c))
                    cmd.ExecuteNonQuery();
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
            if (!CompanyContext.Instance.CompanyIsOpen)
                CompanyContext.Instance.OpenCompany();
        }

        public static void Execute(string sql, params object[] values)
        {
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c))
                {
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("p" + i, values[i]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static long Count(string sql)
        {
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c))
                    return Convert.ToInt64(cmd.ExecuteScalar());
            }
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

    [CollectionDefinition("AIDocCompany")]
    public sealed class AIDocCompanyCollection : ICollectionFixture<AIDocCompany>
    {
    }

    // A plain-text invoice uploaded to the extraction service (stubs/ExtractionServer) comes back as fields, and 090's
    // transaction processor turns them into a purchase of the company's vendor; a vendor the company lacks is reported.
    // The calls go the program's own way: 090's product functions (which its capture controller installs) take the
    // service address from the program's settings (111's App.config as Welvivio.exe.config in the program folder that
    // the product INI names: the sandbox service, 067's AIDocCapture.URL.Sandbox), the token from the payments cloud
    // sign-in (stubs/PaymentCloudServer, on the port of the test config) and the customer from the company's settings.
    [Collection("AIDocCompany")]
    public class TransactionProcessorTests : IDisposable
    {
        private const string BasePath = "http://127.0.0.1:18089/external/";
        private readonly ExtractionServer.Server _server = new ExtractionServer.Server(BasePath);
        private readonly PaymentCloudServer.Server _payments = new PaymentCloudServer.Server(18191, false);

        public TransactionProcessorTests()
        {
            _server.Start();
            _payments.Start();
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZENVATO260.ini"),
                "[Install]\nProgramPath=" + AppDomain.CurrentDomain.BaseDirectory + "\n");
            // The payments organisation that the payments set-up stores in the company.
            JObject org;
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                org = JObject.Parse(web.UploadString("http://127.0.0.1:18191/auth-v1/organisations", new JObject { ["companyName"] = "Bellwether Garden Supply" }.ToString()));
            }
            var payments = new PaymentSystemPreferences { OrganizationId = (string)org["organisationId"], CompanyId = (string)org["companyId"] };
            payments.WriteKey((string)org["signingKey"]);
            payments.Save();

            ProductFunctions.SetProductFunctions(new ZenvatoProductFunctions.ZenvatoProductFunctions());
            new AIDocCaptureSystemPreferences
            {
                CustomerId = new ClientManagementApi(new Configuration { BasePath = BasePath, AccessToken = "token-090" })
                    .CreateCompanyEndpointV2CompanyCreatePost(new CompanyCreateRequest(new CompanyEvent("Bellwether Garden Supply", Guid.NewGuid().ToString())))
                    .CustomerUniqueId as string
            }.Save();
        }

        public void Dispose()
        {
            AIDocCaptureSystemPreferences.Delete();
            _payments.Dispose();
            _server.Dispose();
        }

        private static Vendor s_vendor;

        // The company's payables account (its AP default) and a vendor buying into an expense account.
        private static Vendor Books()
        {
            if (s_vendor == null)
            {
                new Account { ID = "64000", Description = "Office Supplies", Type = AccountType.Expense }.Save();
                new Account { ID = "20000", Description = "Accounts Payable", Type = AccountType.Payable }.Save();
                AIDocCompany.Execute("UPDATE general_ap SET apacctrecordnumber = @p0", RecordNumberIDConverter.IDToRecordNumber<MiniAccount>("20000"));
                APDefaults.Instance.Load(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<ushort>(2));
                s_vendor = new Vendor { ID = "NORTHWIND", Description = "Northwind Paper Co." };
                s_vendor.GLAccountNumber = RecordNumberIDConverter.IDToRecordNumber<MiniAccount>("64000");
                s_vendor.Save();
            }
            return s_vendor;
        }

        private static AIDocReviewLine Capture(string fileName, string text)
        {
            var service = new PurchaseAutomationService();
            var metadata = new AIDoc_FileMetadata { FileName = fileName, FileExtension = "pdf", FileUploadTime = DateTime.UtcNow };
            string id = service.PostExtractionRun(metadata, Convert.ToBase64String(Encoding.UTF8.GetBytes(text))).Result;
            AIDoc_Result result = service.FetchExtractionResults(new List<string> { id }).Result.Single();
            return new AIDocReviewLine { OrchestrationId = new Guid(id), Type = "Invoice", FileName = fileName, AIDocTransaction = result };
        }

        [Fact]
        public void ACapturedInvoiceBecomesAPurchaseOfItsVendor()
        {
            Vendor vendor = Books();

            var processor = new AIDocTransProcessor(Capture("nw-4471.pdf",
                "Northwind Paper Co.\nINVOICE\nInvoice Number: NW-4471\nInvoice Date: 2026-12-05\n" +
                "Copy paper, case      3   42.50   127.50\nSubtotal: $127.50\nTax: $0.00\nTotal: $127.50\n"));
            Assert.Empty(processor.Validate());

            var bill = (PurchaseInvoice)processor.Map();
            bill.Save();

            Assert.Equal("NW-4471", bill.Reference);
            Assert.Equal(vendor.RecordNumber, bill.LedgerKey.RecordNumber);
            Assert.Equal(new DateTime(2026, 12, 5), bill.LedgerKey.Date);
            Assert.Equal(1, AIDocCompany.Count("SELECT count(*) FROM jrnlhdr WHERE reference = 'NW-4471' AND module = 'P'"));
        }

        [Fact]
        public void AnInvoiceFromAnUnknownVendorIsReported()
        {
            Books();
            var processor = new AIDocTransProcessor(Capture("acme.pdf",
                "Acme Anvils\nINVOICE\nInvoice Number: A-1\nInvoice Date: 2026-11-30\nAnvil   1   80.00   80.00\nTotal: $80.00\n"));

            Assert.NotEmpty(processor.Validate());
            Assert.Equal(0, processor.Map().LedgerKey.RecordNumber);
        }
    }
}
