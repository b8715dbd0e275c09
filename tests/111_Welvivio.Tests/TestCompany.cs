using System;
using System.IO;
using Npgsql;
using Xunit;

namespace Welvivio.Tests
{
    // The program's installation as the tests use it: the product INI (data folder, the company
    // database's server and login), the engine's database directory naming the data folder's global
    // database and the test company, and both, PostgreSQL databases made from 050's schema scripts.
    public sealed class TestCompany
    {
        public const string Database = "zv_111_company", Global = "syvevik2026_zv111";
        private const string Server = "127.0.0.1", DbUser = "master", DbPassword = "<database-password>";

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "zv111-" + Guid.NewGuid().ToString("N"));

        public TestCompany()
        {
            string company = Path.Combine(Folder, "company");
            Directory.CreateDirectory(company);
            File.WriteAllText(Path.Combine(Folder, "ZENVATO260.ini"),
                "[Lib]\nDATAPATH=" + Folder + "/\n[Database]\nServer=" + Server + "\nUser=" + DbUser + "\nPassword=" + DbPassword + "\n");
            File.WriteAllText(Path.Combine(Folder, "dbnames.cfg"), Global + "\t" + Folder + "/\t" + Folder + "/\n" + Database + "\t" + company + "\t" + company + "\n");
            Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", Folder);
            Environment.SetEnvironmentVariable("PSQL_DBNAMES", Path.Combine(Folder, "dbnames.cfg"));

            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database + "; DROP DATABASE IF EXISTS " + Global + "; CREATE DATABASE " + Global, c))
                    cmd.ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Global)))
            using (var cmd = new NpgsqlCommand(File.ReadAllText(Script("global.sql")), c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
            using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Database)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Script("company.sql")), c))
                    cmd.ExecuteNonQuery();
                using (var cmd = new NpgsqlCommand(
                    "INSERT INTO company (guid, companyname, dbnserver, dbn, federalein, iscashbasis) " +
                    "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Bellwether Garden Supply', '127.0.0.1', '" + Database + "', '58-1234567', 0)", c))
                    cmd.ExecuteNonQuery();
                using (var cmd = new NpgsqlCommand(Sage.Zenvato.BusinessLogic.Tests.TestCompanyPeriods.Sql, c))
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
    }

    [CollectionDefinition("TestCompany")]
    public sealed class TestCompanyCollection : ICollectionFixture<TestCompany>
    {
    }
}
