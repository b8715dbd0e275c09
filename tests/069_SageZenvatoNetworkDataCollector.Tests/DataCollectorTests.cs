using System;
using System.IO;
using System.Linq;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using SageNetworkConnector.StandIn;
using Xunit;

public class DataCollectorTests
{
    private const string Server = "127.0.0.1", Database = "zv_069_collector", DbUser = "master", DbPassword = "<database-password>";
    private static readonly Guid CompanyGuid = new Guid("06906906-9069-0690-6906-906906906906");

    // Runs Main in-process; returns what it logged from its "Called with" line on.
    private static string Main(params string[] args)
    {
        string call = "Called with Args:" + string.Join(",", args) + "\"";
        typeof(CompanyProcessor).Assembly.EntryPoint.Invoke(null, new object[] { args });

        string logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage\\Zenvato\\Sage Network\\Logs");
        string text = string.Concat(Directory.GetFiles(logs).Select(File.ReadAllText));
        int at = text.LastIndexOf(call);
        Assert.True(at >= 0);
        return text.Substring(at + call.Length);
    }

    // A task name 058's ProcessingTaskType does not hold is refused before any company is touched.
    [Fact]
    public void WrongTaskNameIsRefused()
    {
        Assert.Contains("missing required parameters", Main("NoSuchTask" + Guid.NewGuid().ToString("N")));
    }

    // A company of its own (zv_069_collector, in the engine's database directory) to collect, the connector stand-in
    // to send to (the test config's EnvironmentURL.Production). The product holds no serial number, so 107's
    // outside-program API, which the collector opens before anything else, refuses its licence: the refusal is
    // logged and nothing reaches the connector.
    [Fact]
    public void ProcessCompanyEndsInTheApisLicenceRefusal()
    {
        string folder = Company.Value;
        using (var connector = new ConnectorServer(18691))
        {
            string log = Main("ProcessCompany", CompanyGuid.ToString(), new Uri(folder).AbsoluteUri, "false");

            Assert.Contains("ConfigurationException", log);
            Assert.Contains("ProductLicense.AcquireLicense", log);
            Assert.DoesNotContain("Processed company", log);
            Assert.Empty(connector.Syncs);
        }
    }

    // A cancel request goes through the same API session, so it too ends in the licence refusal; as an intended
    // cancel it is not logged as a cancelled process.
    [Fact]
    public void CancelProcessingEndsInTheApisLicenceRefusal()
    {
        Assert.NotNull(Company.Value);
        string log = Main("CancelProcessing");

        Assert.Contains("ProductLicense.AcquireLicense", log);
        Assert.DoesNotContain("Process Canceled", log);
    }

    // 104's PDF generator asks the collector whether an invoice extracts before it makes its PDF. A customer with no
    // contact marked as primary leaves the invoice lines' bill-to address empty; the invoice still extracts.
    [Fact]
    public void InvoiceOfACustomerWithoutAPrimaryContactExtracts()
    {
        const string database = "zv_069_invoice";
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
        using (var c = new NpgsqlConnection(admin))
        using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database, c))
        {
            c.Open();
            cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + database)))
        using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()) + Sage.Zenvato.BusinessLogic.Tests.TestCompanyPeriods.Sql, c))
        {
            c.Open();
            cmd.ExecuteNonQuery();
        }
        CompanyContext.Instance.SetupConnectionStringInfo(Server, database, DbUser, DbPassword, "DEFAULT");

        var customer = new Customer { ID = "ALDRED", Description = "Aldred Builders", SalesTaxCode = "NC" };
        customer.Save();
        Assert.Null(customer.Contacts.GetPrimaryContact());
        var invoice = new SalesInvoice();
        invoice.LedgerKey.RecordNumber = customer.RecordNumber;
        invoice.LedgerKey.Date = new DateTime(2026, 3, 2);
        invoice.Reference = "10311";
        invoice.MainAmount = 75m;
        invoice.SalesInvoiceDetails.Add(new SalesInvoiceDetail { RowNumber = 1, RowDescription = "Framing", Amount = -75m, RowType = Sage.Zenvato.DataTypes.JrnlRowType.Item });
        invoice.Save();

        Assert.True(ConnectorDataSource.AreTransactionValuesInRange(NetworkDataTypes.AR_Invoice, invoice.JournalGUID));
    }

    private static readonly Lazy<string> Company = new Lazy<string>(MakeCompany);

    private static string MakeCompany()
    {
        string root = Path.Combine(Path.GetTempPath(), Database), data = Path.Combine(root, "data"), folder = Path.Combine(data, "collector");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(root, "ZENVATO260.ini"), "[Lib]\nDATAPATH=" + data + "/\n[Install]\nProgramPath=" + root + "\n");
        File.WriteAllText(Path.Combine(data, "~PVSW~.LOC"), Server + "\r\n");
        File.WriteAllText(Path.Combine(root, "dbnames.cfg"), Database + "\t" + folder + "\t" + folder + "\n");
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", root);
        Environment.SetEnvironmentVariable("PSQL_DBNAMES", Path.Combine(root, "dbnames.cfg"));

        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
        using (var c = new NpgsqlConnection(admin))
        using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
        {
            c.Open();
            cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Database)))
        using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()) +
            "INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES (@guid, 'Collector Garden Supply', @server, @db)", c))
        {
            cmd.Parameters.AddWithValue("guid", CompanyGuid.ToByteArray());
            cmd.Parameters.AddWithValue("server", Server);
            cmd.Parameters.AddWithValue("db", Database);
            c.Open();
            cmd.ExecuteNonQuery();
        }
        return folder;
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
