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
        public const string Server = "127.0.0.1", Database = "zv_078_import", DbUser = "master", DbPassword = "<database-password>";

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
                using (var cmd = new NpgsqlCommand(Periods(), c))
                    cmd.ExecuteNonQuery();
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
            CompanyContext.Instance.OpenCompany();
        }

        // The general ledger's periods as a new company has them: monthly, 2025 closed, 2026 and 2027
        // open (14 slots a year, the last two unused), the current period December 2026.
        private static string Periods()
        {
            string columns = "acctgmodule, guid, nummonthinyr, currentperiod, calendaryear", values = "4, '\\x5a454e5641544f50455249304453a001', 12, 26, 2026";
            for (int slot = 0; slot < 42; slot++)
            {
                int year = 2025 + slot / 14, month = slot % 14 + 1;
                string from = month <= 12 ? new DateTime(year, month, 1).ToString("yyyy-MM-dd") : "1900-01-01";
                string to = month <= 12 ? new DateTime(year, month, DateTime.DaysInMonth(year, month)).ToString("yyyy-MM-dd") : "1900-01-01";
                columns += ", periods" + slot + "frmdate, periods" + slot + "todate";
                values += ", '" + from + "', '" + to + "'";
            }
            return "INSERT INTO general_gl (" + columns + ") VALUES (" + values + ")";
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
