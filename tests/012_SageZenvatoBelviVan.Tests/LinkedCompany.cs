using System;
using System.IO;
using BelviVan.StandIn;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Xunit;

// A company database of this part's own (050's schema script and the link's map tables), opened as
// the program opens one, and the online accounting stand-in it links to.
public sealed class LinkedCompany : IDisposable
{
    public const string Server = "127.0.0.1", Database = "zv_012_belvivan", DbUser = "master", DbPassword = "<database-password>";
    public const int Port = 18612;

    public readonly BelviVanServer Service = new BelviVanServer(Port);

    public LinkedCompany()
    {
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
        using (var c = new NpgsqlConnection(admin))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
                cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        Execute(File.ReadAllText(Script("company.sql")));
        Execute("INSERT INTO company (guid, dbnguidkey, companyname, dbnserver, dbn, federalein, iscashbasis) " +
            "VALUES ('\\x0102030405060708090a0b0c0d0e0f12', '\\x1112131415161718191a1b1c1d1e1f22', 'Bellwether Garden Supply', '127.0.0.1', 'zv_012_belvivan', '58-1234567', 0);" +
            "INSERT INTO chart (guid, accountid, accountdescription, accounttype) VALUES " +
            "('\\x00000000000000000000000000001201', '10200', 'Regular Checking Account', 0), " +
            "('\\x00000000000000000000000000001202', '40000', 'Sales', 21), " +
            "('\\x00000000000000000000000000001203', '20000', 'Accounts Payable', 10), " +
            "('\\x00000000000000000000000000001204', '11000', 'Accounts Receivable', 1);" +
            "UPDATE general_ar SET aracctrecordnumber = (SELECT glacntnumber FROM chart WHERE accountid = '11000'), " +
            "salestypename1 = 'Taxable', taxable1 = 1, salestypename2 = 'Exempt', taxable2 = 0 WHERE acctgmodule = 1;" +
            Periods());
        CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
        CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
        if (!CompanyContext.Instance.CompanyIsOpen)
            CompanyContext.Instance.OpenCompany();
    }

    public object Scalar(string sql)
    {
        using (var c = new NpgsqlConnection(ConnectionString))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand(sql, c))
                return cmd.ExecuteScalar();
        }
    }

    /// <summary>
    /// The general ledger's periods (General_GL): monthly, the closed year 2025 and the open years
    /// 2026 and 2027 (slots 0-11, 14-25, 28-39), the current period December 2026.
    /// </summary>
    private static string Periods()
    {
        var columns = new System.Text.StringBuilder("acctgmodule, guid, nummonthinyr, currentperiod, calendaryear");
        var values = new System.Text.StringBuilder("4, '\\x5a454e5641544f50455249304453a012', 12, 26, 2026");
        for (int slot = 0; slot < 42; slot++)
        {
            int year = 2025 + slot / 14, month = slot % 14 + 1;
            string from = month <= 12 ? new DateTime(year, month, 1).ToString("yyyy-MM-dd") : "1900-01-01";
            string to = month <= 12 ? new DateTime(year, month, DateTime.DaysInMonth(year, month)).ToString("yyyy-MM-dd") : "1900-01-01";
            columns.AppendFormat(", periods{0}frmdate, periods{0}todate", slot);
            values.AppendFormat(", '{0}', '{1}'", from, to);
        }
        return "INSERT INTO general_gl (" + columns + ") VALUES (" + values + ");";
    }

    /// <summary>A GUID as the company database keeps it (its bytes), as an SQL literal.</summary>
    public static string Bytes(Guid guid)
    {
        return "'\\x" + BitConverter.ToString(guid.ToByteArray()).Replace("-", "") + "'";
    }

    private static string ConnectionString
    {
        get { return string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword); }
    }

    private static void Execute(string sql)
    {
        using (var c = new NpgsqlConnection(ConnectionString))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand(sql, c))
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
    }
}

[CollectionDefinition("LinkedCompany")]
public sealed class LinkedCompanyCollection : ICollectionFixture<LinkedCompany>
{
}
