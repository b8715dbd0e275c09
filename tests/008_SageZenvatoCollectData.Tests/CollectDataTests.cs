using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.CollectData.Service.StandIn;
using Sage.Zenvato.CollectData.WebService.Data;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Sage.Zenvato.CollectData.Tests
{
    // A company and a global database of their own (050's schema scripts), opened as the program opens it; the collect-data
    // service is the stand-in on 127.0.0.1, named by the endpoints in App.config; the shared documents
    // folder (%PUBLIC%\Documents) is a temporary folder.
    public sealed class CollectDataCompany : IDisposable
    {
        public const string Server = "127.0.0.1", Database = "zv_008_collectdata", DbUser = "master", DbPassword = "<database-password>";
        public readonly CollectDataServer Service = new CollectDataServer(18008);
        public readonly string Public = Path.Combine(Path.GetTempPath(), "zv008-" + Guid.NewGuid().ToString("N"));

        public const string Global = "zv_008_global";

        public CollectDataCompany()
        {
            Create(Database, "company.sql");
            Create(Global, "global.sql");
            Directory.CreateDirectory(Path.Combine(Public, "Documents"));
            Environment.SetEnvironmentVariable("PUBLIC", Public);
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Global, DbUser, DbPassword, "GLOBAL");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
        }

        private static void Create(string database, string script)
        {
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database, c))
                    cmd.ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + database)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Script(script)), c))
                    cmd.ExecuteNonQuery();
            }
        }

        private static string Script(string name)
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", name);
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException(name);
        }

        public void Dispose()
        {
            Service.Dispose();
            Directory.Delete(Public, true);
        }
    }

    [CollectionDefinition("CollectDataCompany")]
    public sealed class CollectDataCompanyCollection : ICollectionFixture<CollectDataCompany>
    {
    }

    [Collection("CollectDataCompany")]
    public class CollectDataTests
    {
        private static readonly Guid CompanyGuid = new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff");
        private readonly CollectDataCompany company;

        // Each test starts on a newly opened company (closing it purges the collectors) and this machine's
        // settings: collection on and asked about an hour ago, no service address of its own, no data file made yet.
        public CollectDataTests(CollectDataCompany company)
        {
            this.company = company;
            string documents = Path.Combine(company.Public, "Documents");
            Directory.Delete(documents, true);
            Directory.CreateDirectory(documents);
            if (CompanyContext.Instance.CompanyIsOpen)
                CompanyContext.Instance.CloseCompany();
            CompanyContext.Instance.OpenCompany();
            using (var prefs = new MachineUserPreferences())
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.CollectData, RegistryOpenMode.Write);
                prefs.SetValue(Preference.CollectData_Url_string, string.Empty);
                prefs.SetValue(Preference.CollectData_Collection_Enabled_bool, true);
                prefs.SetValue(Preference.CollectData_Collection_LastChecked_Date, DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"));
                prefs.SetValue(Preference.CollectData_FileCreated_int, 0);
            }
        }

        private delegate void StartSession(string serialNumber, string customerID, bool isProductActivated, string marketingProductNumber, int productType, int seatCount,
            int minorRelease, bool isEducational, bool isBetaUser, int salesChannel, bool isTrial, Guid companyGuid, bool isSampleCompany, string companyName,
            string companyFEIN, string companyStreet1, string companyStreet2, string companyCity, string companyProvState, string companyCountry, string companyPostalZip, string sageIDToken);

        private static void Start(StartSession start)
        {
            start("SN-2026-0001", "0012345678", true, "2026", (int)FlavorManager.WelvivioProductTypeCode.Complete, 3, 1, false, false, 0, false,
                CompanyGuid, false, "Bellwether Garden Supply", "58-1234567", "1505 Pavilion Place", "", "Norcross", "GA", "USA", "30093", "");
        }

        private string DataFile(string name)
        {
            return Directory.GetFiles(company.Public, "*" + name, SearchOption.AllDirectories).SingleOrDefault();
        }

        private static bool CollectionIsOn()
        {
            using (var prefs = new MachineUserPreferences())
            {
                prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.CollectData, RegistryOpenMode.Read);
                return prefs.GetValue(Preference.CollectData_Collection_Enabled_bool, true);
            }
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        // Usage data: a month's transaction totals are collected in a session, written to the local data file
        // encrypted, and uploaded when the session ends; the service reads them with its private key.
        [Fact]
        public void TransactionTotals_AreWrittenEncryptedAndUploaded()
        {
            Start(CollectDataInteropHelper.StartTransactionSummaryCollectDataSession);
            CollectDataInteropHelper.CollectTransactionSummaryData(3, 2026, "Invoice", 1250.50m, 4);
            CollectDataInteropHelper.EndTransactionSummaryCollectDataSession();

            Assert.True(WaitFor(() => company.Service.Records("S50UploadTransactionSummaryData").Cast<TransactionSummaryData>().Any(t => t.TransactionType == "Invoice")));
            var sent = company.Service.Records("S50UploadTransactionSummaryData").Cast<TransactionSummaryData>().Single(t => t.TransactionType == "Invoice");
            Assert.Equal(new object[] { 3, 2026, "Invoice", 1250.50m, 4, "0012345678", "Bellwether Garden Supply" },
                new object[] { sent.TransactionMonth, sent.TransactionYear, sent.TransactionType, sent.TransactionTotalAmount, sent.TransactionTotalCount, sent.AccountId, sent.CompanyName });

            string file = DataFile("S50A006N.DAT");
            Assert.NotNull(file);
            Assert.DoesNotContain("Bellwether", Encoding.ASCII.GetString(File.ReadAllBytes(file)));
            Assert.True(WaitFor(() => SystemPreference.DoesSystemPreferenceExist("UPDtTrsSm")));
        }

        // A data file that can't be read back (damaged) is reported as user error data, uploaded when the session
        // ends, and the transaction totals are rebuilt from the company's posted journals for the next upload.
        [Fact]
        public void DamagedDataFile_IsReportedAndTotalsAreRebuiltFromJournals()
        {
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", CollectDataCompany.Server, CollectDataCompany.Database, CollectDataCompany.DbUser, CollectDataCompany.DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DELETE FROM jrnlhdr; INSERT INTO jrnlhdr (journalguid, journalex, transactiondate, mainamount, trxisposted) VALUES ('\\x01', 8, '2026-02-10', 300, 1), ('\\x02', 8, '2026-02-20', 45.5, 1), ('\\x03', 8, '2026-02-21', 99, 0)", c))
                    cmd.ExecuteNonQuery();
            }
            string folder = Path.Combine(company.Public, "Documents", "Northwind Works", "Northwind Ledger", "US", "2026");
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "S50A006N.DAT"), Encoding.ASCII.GetBytes("not the collector's data"));

            Start(CollectDataInteropHelper.StartTransactionSummaryCollectDataSession);
            CollectDataInteropHelper.CollectTransactionSummaryData(4, 2026, "Receipt", 10m, 1);
            CollectDataInteropHelper.EndTransactionSummaryCollectDataSession();
            Assert.True(WaitFor(() => company.Service.Records("S50UploadUserErrorData").Cast<ErrorData>().Any(e => e.Code == (int)ErrorDataModel.ErrorType.ReadFile)));

            Assert.True(WaitFor(() => company.Service.Records("S50UploadTransactionSummaryData").Cast<TransactionSummaryData>().Any(t => t.TransactionType == "Receipt")));
            Thread.Sleep(500);
            Start(CollectDataInteropHelper.StartTransactionSummaryCollectDataSession);
            CollectDataInteropHelper.EndTransactionSummaryCollectDataSession();
            Assert.True(WaitFor(() => company.Service.Records("S50UploadTransactionSummaryData").Cast<TransactionSummaryData>().Any(t => t.TransactionMonth == 2)));
            var rebuilt = company.Service.Records("S50UploadTransactionSummaryData").Cast<TransactionSummaryData>().Single(t => t.TransactionMonth == 2);
            Assert.Equal(new object[] { 2026, ((JournalExType)8).ToString(), 345.5m, 2 },
                new object[] { rebuilt.TransactionYear, rebuilt.TransactionType, rebuilt.TransactionTotalAmount, rebuilt.TransactionTotalCount });
        }

        // A data file is read back only as collected data: one that holds another type fails the read.
        [Fact]
        public void DataFileOfAnotherType_IsNotRead()
        {
            Type util = typeof(CollectDataInteropUtil).Assembly.GetType("Sage.Zenvato.CollectData.BinaryDataConvUtil");
            string path = Path.Combine(company.Public, "other.dat");
            util.GetMethod("GenerateBin").Invoke(null, new object[] { new System.Collections.ArrayList { "not collected data" }, path, "0012345678" });

            var read = Assert.Throws<System.Reflection.TargetInvocationException>(() => util.GetMethod("RetrieveData").Invoke(null, new object[] { path, "0012345678" }));
            Assert.IsType<System.Runtime.Serialization.SerializationException>(read.InnerException);
        }

        // Usage meter counts (journals posted per kind) are kept in their local data file, encrypted, and go up
        // only once they are four days old: a new count is written but not sent.
        [Fact]
        public void UsageMeterCounts_AreKeptLocallyUntilOldEnough()
        {
            Start(CollectDataInteropHelper.StartSanCollectDataSession);
            CollectDataInteropHelper.AddUsageMeterCount(JournalExType.Invoice, 'R');
            CollectDataInteropHelper.AddUsageMeterCount(CollectSanMeterDataInteropHelper.MeterJournalType.Receipt);
            CollectDataInteropHelper.EndSanCollectDataSession();

            Assert.True(WaitFor(() => DataFile("S50A004N.DAT") != null));
            Assert.DoesNotContain("Bellwether", Encoding.ASCII.GetString(File.ReadAllBytes(DataFile("S50A004N.DAT"))));
            Thread.Sleep(500);
            Assert.Empty(company.Service.Records("S50UploadSanMeterData"));
        }

        // Payroll data: a paycheck of the company, named by its post order, is read with its pay lines (gross is the
        // sum of lines 1 to 20) and uploaded when the session ends.
        [Fact]
        public void Paycheck_IsReadFromTheCompanyAndUploaded()
        {
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", CollectDataCompany.Server, CollectDataCompany.Database, CollectDataCompany.DbUser, CollectDataCompany.DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("INSERT INTO jrnlhdr (postorder, jrnlkey_journal, journalguid, custvendid, transactiondate, reference, mainamount, lastupdatecounter, ismanualpayrollcheck) "
                    + "VALUES (7001, 5, '\\x7001000000000000000000000000000a', 12, '2026-03-13', 'PR-1001', 812.40, 3, 1); INSERT INTO jrnlrow (postorder, journal, rownumber, amount, rguid) "
                    + "VALUES (7001, 5, 1, 1000, '\\x7001000000000000000000000000a001'), (7001, 5, 2, 150, '\\x7001000000000000000000000000a002'), (7001, 5, 25, -337.60, '\\x7001000000000000000000000000a003')", c))
                    cmd.ExecuteNonQuery();
            }
            Start(CollectDataInteropHelper.StartPayrollCollectDataSession);
            CollectDataInteropHelper.CollectPayrollTransactionData(7001, (int)TxnStatus.Committed, false, false);
            CollectDataInteropHelper.EndPayrollCollectDataSession();

            Assert.True(WaitFor(() => company.Service.Records("S50UploadPayrollTransacData").Cast<PayrollTransacData>().Any(p => p.Reference == "PR-1001")));
            var sent = company.Service.Records("S50UploadPayrollTransacData").Cast<PayrollTransacData>().Single(p => p.Reference == "PR-1001");
            Assert.Equal(new object[] { 12, 812.40m, 1150m, 3, "1", "1" },
                new object[] { sent.EmployeeRecordNumber, sent.NetAmount, sent.GrossAmount, sent.RevisionNumber, sent.IsManualCalc, sent.Status });
        }

        // The feature switch: once the day since the last question is over, the service is asked; when it
        // answers "off", that is kept and the session's counts are neither written nor uploaded.
        [Fact]
        public void ServiceSwitchedOff_NothingIsWrittenOrSent()
        {
            company.Service.CollectDataStatus = 0;
            try
            {
                using (var prefs = new MachineUserPreferences())
                {
                    prefs.SetCurrentKey(RegistryRootEnum.LocalMachine, PreferenceGroup.CollectData, RegistryOpenMode.Write);
                    prefs.SetValue(Preference.CollectData_Collection_LastChecked_Date, DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                Start(CollectDataInteropHelper.StartSanCollectDataSession);
                CollectDataInteropHelper.AddUsageMeterCount(JournalExType.Invoice, 'R');
                Assert.True(WaitFor(() => !CollectionIsOn()));
                CollectDataInteropHelper.EndSanCollectDataSession();

                Thread.Sleep(500);
                Assert.Null(DataFile("S50A004N.DAT"));
                Assert.Empty(company.Service.Records("S50UploadSanMeterData"));
            }
            finally
            {
                company.Service.CollectDataStatus = 1;
            }
        }
    }
}
