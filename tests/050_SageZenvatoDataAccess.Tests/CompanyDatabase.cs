using System;
using System.IO;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;
using Xunit;

// The company and global databases the jobs run against: made anew on the PostgreSQL server .ci/run starts
// (login master/<database-password>, reached at PSQL_PG_HOST) from 050's schema scripts, then joined to the program as
// it does it: PervasiveDbManager as the DbManager, its "DEFAULT" and "GLOBAL" parameter sets.
public sealed class CompanyDatabase
{
    public const string Server = "127.0.0.1";
    public const string Company = "zvdal_company";
    public const string Global = "zvdal_global";
    public const string User = "master";
    public const string Password = "<database-password>";

    public CompanyDatabase()
    {
        Create(Company, "company.sql");
        Create(Global, "global.sql");
        PervasiveDbManager.SetSingletonInstance();
        DbManager.Instance.SetDefaultDatabase(new ConnectionParameters(Server, Company, User, Password));
        DbManager.Instance.CacheConnectionParameterSet("GLOBAL", new ConnectionParameters(Server, Global, User, Password));
    }

    private static void Create(string database, string script)
    {
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, User, Password);
        using (NpgsqlConnection c = new NpgsqlConnection(admin))
        {
            c.Open();
            using (NpgsqlCommand cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database, c))
                cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (NpgsqlConnection c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + database)))
        {
            c.Open();
            using (NpgsqlCommand cmd = new NpgsqlCommand(File.ReadAllText(Script(script)), c))
                cmd.ExecuteNonQuery();
        }
    }

    // The scripts ship in 050_SageZenvatoDataAccess/schema, found from the test's folder upwards.
    private static string Script(string name)
    {
        for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
        {
            string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", name);
            if (File.Exists(path))
                return path;
        }
        throw new FileNotFoundException(name);
    }
}

[CollectionDefinition("CompanyDatabase")]
public sealed class CompanyDatabaseCollection : ICollectionFixture<CompanyDatabase>
{
}
