using System;
using System.IO;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Xunit;

// A company database of this part's own (050's schema script), opened as the program opens one.
public sealed class TestCompany
{
    public const string Server = "127.0.0.1", Database = "zv_055_pritebex", DbUser = "master", DbPassword = "<database-password>";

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
            using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()), c))
                cmd.ExecuteNonQuery();
            using (var cmd = new NpgsqlCommand("INSERT INTO company (guid, dbnguidkey, companyname, dbnserver, dbn, federalein, iscashbasis) " +
                "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', '\\x1112131415161718191a1b1c1d1e1f20', 'Harbor Lane Bakery', '127.0.0.1', 'zv_055_pritebex', '58-1234567', 0)", c))
                cmd.ExecuteNonQuery();
        }
        Open();
    }

    public static void Open()
    {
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

[CollectionDefinition("TestCompany")]
public sealed class TestCompanyCollection : ICollectionFixture<TestCompany>
{
}
