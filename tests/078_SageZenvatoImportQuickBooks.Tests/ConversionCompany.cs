using System;
using System.IO;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Xunit;

namespace ImportQuickBooks
{
    // The company the conversion fills: a database of its own (050's schema script) with the company
    // record a new company holds, opened as the native program opens it.
    public sealed class ConversionCompany
    {
        public const string Server = "127.0.0.1", Database = "zv_078_import", DbUser = "master", DbPassword = "Zenvato1";

        public ConversionCompany()
        {
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
                    cmd.ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            using (var c = Connect())
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Find("050_SageZenvatoDataAccess/schema/company.sql")), c))
                    cmd.ExecuteNonQuery();
                using (var cmd = new NpgsqlCommand("INSERT INTO company (guid, companyname, dbnserver, dbn, iscashbasis) " +
                    "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Acme Landscaping', '127.0.0.1', '" + Database + "', 0)", c))
                    cmd.ExecuteNonQuery();
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
            CompanyContext.Instance.OpenCompany();
        }

        public static NpgsqlConnection Connect()
        {
            return new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword));
        }

        public static object Scalar(string sql)
        {
            using (var c = Connect())
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c))
                    return cmd.ExecuteScalar();
            }
        }

        public static string Find(string relative)
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, relative);
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException(relative);
        }
    }

    [CollectionDefinition("ConversionCompany")]
    public sealed class ConversionCompanyCollection : ICollectionFixture<ConversionCompany>
    {
    }
}
