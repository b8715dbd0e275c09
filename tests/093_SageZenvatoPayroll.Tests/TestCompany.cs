using System;
using System.IO;
using System.Text;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Xunit;

// A company database of this part's own (050's schema script), opened as the program opens one, with a
// payroll set up in Georgia: the payroll defaults (field 1 Gross, the employee compensation, field 2 the
// federal income tax, employee field 5 the state's employee
// unemployment tax with the formula **SUI_EE), the W-2 set-up, the periods of 2025-2027 (current period
// December 2026) and the user tax table GASUI_EE of 2026.
public sealed class TestCompany
{
    public const string Server = "127.0.0.1", Database = "zv_093_payroll", DbUser = "master", DbPassword = "<database-password>";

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
            using (var cmd = new NpgsqlCommand(Rows(), c))
                cmd.ExecuteNonQuery();
        }
        DataPath = Path.Combine(Path.GetTempPath(), "zv_093_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
        CompanyContext.Instance.SetCompanyDataPath(DataPath);
        if (!CompanyContext.Instance.CompanyIsOpen)
            CompanyContext.Instance.OpenCompany();
    }

    public string DataPath { get; private set; }

    /// <summary>One value read straight from the company database.</summary>
    public static object Scalar(string sql)
    {
        using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword)))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand(sql, c))
                return cmd.ExecuteScalar();
        }
    }

    private static string Rows()
    {
        var sql = new StringBuilder();
        sql.Append("INSERT INTO company (guid, dbnguidkey, companyname, dbnserver, dbn, federalein, iscashbasis) " +
            "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', '\\x1112131415161718191a1b1c1d1e1f20', 'Peachbottom Payroll Co', '127.0.0.1', 'zv_093_payroll', '58-7654321', 0);");
        sql.Append("INSERT INTO general_gl (acctgmodule, guid, nummonthinyr, currentperiod, calendaryear, periods0frmdate, periods0todate, periods1frmdate, periods1todate, periods2frmdate, periods2todate, periods3frmdate, periods3todate, periods4frmdate, periods4todate, periods5frmdate, periods5todate, periods6frmdate, periods6todate, periods7frmdate, periods7todate, periods8frmdate, periods8todate, periods9frmdate, periods9todate, periods10frmdate, periods10todate, periods11frmdate, periods11todate, periods12frmdate, periods12todate, periods13frmdate, periods13todate, periods14frmdate, periods14todate, periods15frmdate, periods15todate, periods16frmdate, periods16todate, periods17frmdate, periods17todate, periods18frmdate, periods18todate, periods19frmdate, periods19todate, periods20frmdate, periods20todate, periods21frmdate, periods21todate, periods22frmdate, periods22todate, periods23frmdate, periods23todate, periods24frmdate, periods24todate, periods25frmdate, periods25todate, periods26frmdate, periods26todate, periods27frmdate, periods27todate, periods28frmdate, periods28todate, periods29frmdate, periods29todate, periods30frmdate, periods30todate, periods31frmdate, periods31todate, periods32frmdate, periods32todate, periods33frmdate, periods33todate, periods34frmdate, periods34todate, periods35frmdate, periods35todate, periods36frmdate, periods36todate, periods37frmdate, periods37todate, periods38frmdate, periods38todate, periods39frmdate, periods39todate, periods40frmdate, periods40todate, periods41frmdate, periods41todate) VALUES (4, '\\x5a454e5641544f50455249304453a001', 12, 26, 2026, '2025-01-01', '2025-01-31', '2025-02-01', '2025-02-28', '2025-03-01', '2025-03-31', '2025-04-01', '2025-04-30', '2025-05-01', '2025-05-31', '2025-06-01', '2025-06-30', '2025-07-01', '2025-07-31', '2025-08-01', '2025-08-31', '2025-09-01', '2025-09-30', '2025-10-01', '2025-10-31', '2025-11-01', '2025-11-30', '2025-12-01', '2025-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '2026-01-01', '2026-01-31', '2026-02-01', '2026-02-28', '2026-03-01', '2026-03-31', '2026-04-01', '2026-04-30', '2026-05-01', '2026-05-31', '2026-06-01', '2026-06-30', '2026-07-01', '2026-07-31', '2026-08-01', '2026-08-31', '2026-09-01', '2026-09-30', '2026-10-01', '2026-10-31', '2026-11-01', '2026-11-30', '2026-12-01', '2026-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '2027-01-01', '2027-01-31', '2027-02-01', '2027-02-28', '2027-03-01', '2027-03-31', '2027-04-01', '2027-04-30', '2027-05-01', '2027-05-31', '2027-06-01', '2027-06-30', '2027-07-01', '2027-07-31', '2027-08-01', '2027-08-31', '2027-09-01', '2027-09-30', '2027-10-01', '2027-10-31', '2027-11-01', '2027-11-30', '2027-12-01', '2027-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01');");
        sql.Append("INSERT INTO general_pr (acctgmodule, guid, hourlyfields00, salaryfields00) VALUES (3, '\\x93930000000000000000000000000001', 'Regular', 'Salary');");
        sql.Append("INSERT INTO general_w2 (accountingmodule, guid, state, originalstate) VALUES (5, '\\x93930000000000000000000000000002', 'GA', 'GA');");
        for (int i = 0; i <= 80; i++)
        {
            string description = i == 1 ? "Gross" : i == 2 ? "Fed_Income" : i == 5 ? "SUI_EE" : "";
            int category = i == 5 ? 726 : i == 1 ? 709 : i == 2 ? 728 : 0, subcategory = i == 5 ? 28 : i == 2 ? 1 : 0, status = i == 1 || i == 2 || i == 5 ? 15 : 0;
            string formula = i == 5 ? "**SUI_EE" : i == 2 ? "**FIT" : "";
            sql.AppendFormat("INSERT INTO defaultpayrollfield (module, fieldnumber, defpayrollfieldguid, description, calculateable, calculationname, category, subcategory, status) " +
                "VALUES (3, {0}, '\\x9393000000000000000000000001{0:x4}', '{1}', {2}, '{3}', {4}, {5}, {6});", i, description, i == 2 || i == 5 ? 1 : 0, formula, category, subcategory, status);
        }
        sql.Append("INSERT INTO taxtable (id, name, guid, governmenttype, filingstatus, formula, state, taxtype, formulaclass) " +
            "VALUES ('GASUI_EE', 'GASUI_EE 26', '\\x93930000000000000000000000000003', 1, 3, 'LIMIT = 9500; PERCENT = ( 0.06 ); ANSWER = -PERCENT * LIMIT;', 'GA', 0, 7);");
        return sql.ToString();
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
