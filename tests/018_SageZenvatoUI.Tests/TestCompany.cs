using System;
using System.IO;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Xunit;

// A company database of this part's own (050's schema script), opened as the program opens one.
public sealed class TestCompany
{
    public const string Server = "127.0.0.1", DbUser = "master", DbPassword = "<database-password>";

    /// <summary>zv_018_ui and a mark of this checkout, so that runs from other checkouts at the same time keep apart.</summary>
    public static readonly string Database = "zv_018_ui_" + BitConverter.ToString(System.Security.Cryptography.MD5.Create()
        .ComputeHash(System.Text.Encoding.UTF8.GetBytes(AppDomain.CurrentDomain.BaseDirectory)), 0, 4).Replace("-", "").ToLowerInvariant();

    public TestCompany()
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
            foreach (string script in Scripts())
                using (var cmd = new NpgsqlCommand(File.ReadAllText(script), c))
                    cmd.ExecuteNonQuery();
            using (var cmd = new NpgsqlCommand("INSERT INTO company (guid, dbnguidkey, companyname, dbnserver, dbn, federalein, iscashbasis) " +
                "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', '\\x1112131415161718191a1b1c1d1e1f20', 'Bellwether Garden Supply', '127.0.0.1', @dbn, '58-1234567', 0)", c))
            {
                cmd.Parameters.AddWithValue("dbn", Database);
                cmd.ExecuteNonQuery();
            }
            using (var cmd = new NpgsqlCommand(Periods(), c))
                cmd.ExecuteNonQuery();
        }
        Open();
        new User().Save();        // the company-level user (empty user ID) that every company holds
    }

    public static void Open()
    {
        CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
        CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
        if (!CompanyContext.Instance.CompanyIsOpen)
            CompanyContext.Instance.OpenCompany();
    }

    // The company's accounting periods (General_GL): 2025 to 2027 by month, 14 slots a year, the
    // current period December 2026.
    private static string Periods()
    {
        var columns = new System.Text.StringBuilder("acctgmodule, guid, nummonthinyr, currentperiod, calendaryear");
        var values = new System.Text.StringBuilder("4, '\\x5a454e5641544f50455249304453a018', 12, 26, 2026");
        for (int i = 0; i < 42; i++)
        {
            int year = 2025 + i / 14, month = i % 14 + 1;
            DateTime from = month <= 12 ? new DateTime(year, month, 1) : new DateTime(1900, 1, 1);
            DateTime to = month <= 12 ? from.AddMonths(1).AddDays(-1) : from;
            columns.AppendFormat(", periods{0}frmdate, periods{0}todate", i);
            values.AppendFormat(", '{0:yyyy-MM-dd}', '{1:yyyy-MM-dd}'", from, to);
        }
        return "INSERT INTO general_gl (" + columns + ") VALUES (" + values + ")";
    }

    // The company schema: company.sql, then the company tables kept beside it (company.*.sql).
    private static string[] Scripts()
    {
        for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
        {
            string folder = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema");
            if (File.Exists(Path.Combine(folder, "company.sql")))
            {
                var scripts = new System.Collections.Generic.List<string> { Path.Combine(folder, "company.sql") };
                scripts.AddRange(Directory.GetFiles(folder, "company.*.sql"));
                return scripts.ToArray();
            }
        }
        throw new FileNotFoundException("company.sql");
    }
}

[CollectionDefinition("TestCompany")]
public sealed class TestCompanyCollection : ICollectionFixture<TestCompany>
{
}
