using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Covid19PayrollWizard.Sage50Adapter;
using Npgsql;
using Xunit;

// A payroll company of 2021.1 (version 30.1): its folder, and its database (050's company script with 064's
// payroll layout) under the name the engine stand-in gives the folder (DBQ = the folder and a backslash).
public sealed class PayrollCompany
{
    public const string Server = "127.0.0.1", DbUser = "master", DbPassword = "<database-password>", User = "Payroll", Password = "Relief2020";
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "zv_064_payroll");

    public PayrollCompany()
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Path.Combine(Folder, "version.txt"), "30.101\r\n");
        File.WriteAllText(Path.Combine(Folder, "~PVSW~.LOC"), Server + "\r\n");
        File.WriteAllText(Path.Combine(Folder, "COMPANY.DAT"), "");
        string database = "\"" + (Folder + "\\").ToLowerInvariant() + "\"";
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
        using (var c = new NpgsqlConnection(admin))
        {
            c.Open();
            Execute(c, "DROP DATABASE IF EXISTS " + database);
            Execute(c, "CREATE DATABASE " + database);
        }
        NpgsqlConnection.ClearAllPools();
        using (var c = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(admin) { Database = (Folder + "\\").ToLowerInvariant() }.ConnectionString))
        {
            c.Open();
            Execute(c, File.ReadAllText(Script("050_SageZenvatoDataAccess", "company.sql")));
            Execute(c, Rows);
            // The payroll user: salted password hash, and a role with the payroll transaction list reports right
            // (entry 68 of the encrypted rights).
            byte[] salt = { 7, 1, 9, 3 }, rights = new byte[320];
            rights[136] = 1;
            var user = new NpgsqlCommand("INSERT INTO permission (guid, userid, data10, data20) VALUES ('\\x01', @u, @h, @s);" +
                "INSERT INTO roles (guid, roleid, permissionid) VALUES ('\\x02', 'PAYROLL', @r);" +
                "INSERT INTO userroles (permissguid, roleguid) VALUES ('\\x01', '\\x02')", c);
            user.Parameters.AddWithValue("u", User);
            user.Parameters.AddWithValue("h", PTEncryptionHelper.HashData(Password, Convert.ToBase64String(salt)));
            user.Parameters.AddWithValue("s", Convert.ToBase64String(salt));
            user.Parameters.AddWithValue("r", PTEncryption.Encrypt(EncryptionLevel.Enhanced, rights, Secret()));
            user.ExecuteNonQuery();
        }
    }

    // Pay types (hourly: wage type 1; one with no account is unused), an hourly and a salaried employee, and
    // their payroll journal rows (journal 5; the row number is the pay type's number plus one).
    private const string Rows =
        "INSERT INTO company (companyname, sagedrivestatus) VALUES ('Bellwether Garden Supply', 0);" +
        "INSERT INTO paytypes (ratenumber, name, accountrecordnumber, wagetype, rateordernumber) VALUES " +
        "(0, 'Regular', 40, 1, 0), (2, 'Sick FFCRA', 41, 1, 1), (3, 'FMLA FFCRA', 42, 1, 2), (4, 'Unused', 0, 1, 3), (1, 'Salary Sick', 41, 0, 4);" +
        "INSERT INTO employee (emprecordnumber, employeeid, employeeguid, paystatus) VALUES (1, 'HOURLY', '\\x11', 1), (2, 'SALARIED', '\\x12', 0);" +
        "INSERT INTO jrnlrow (journal, emprecordnumber, rowdate, rownumber, amount, rguid) " +
        "SELECT j, e, d::date, r, a, decode(md5(d || r || a), 'hex') FROM (VALUES " +
        "(5, 1, '2020-04-15', 3, 400), (5, 1, '2020-04-15', 1, 1000), (5, 1, '2020-05-15', 4, 600), (5, 1, '2020-03-31', 3, 100)," +
        "(5, 1, '2020-07-01', 3, 50), (1, 1, '2020-04-20', 3, 7777), (5, 2, '2020-06-30', 2, 250), (5, 2, '2020-06-30', 3, 999)) v(j, e, d, r, a)";

    // The company as its open leaves it, step by step in the constructor's order. The open's master password
    // recovery (DetermineMasterPassword) can't run: the credential of its first connection is redacted in the
    // first commit (see CompanyTests), so its result, the engine's master password, stands in for that step.
    public Company Open()
    {
        var company = (Company)FormatterServices.GetUninitializedObject(typeof(Company));
        typeof(Company).GetProperty("CompanyPath").SetValue(company, Folder);
        foreach (string step in new[] { "DetermineProductName", "DetermineDatabaseServer", "DetermineDatabaseName", null,
            "DetermineLastModifiedDate", "DetermineCompanyNameAndSageDriveStatus", "DetermineSecurity" })
        {
            if (step == null)
                typeof(Company).GetField("m_strMasterPassword", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(company, DbPassword);
            else
                typeof(Company).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(company, null);
        }
        return company;
    }

    // The adapter's key for encrypted fields (PTEncryptionHelper.GetIt(13)).
    private static byte[] Secret()
    {
        return (byte[])typeof(PTEncryptionHelper).GetMethod("GetIt", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(uint) }, null).Invoke(null, new object[] { 13u });
    }

    private static void Execute(NpgsqlConnection c, string sql)
    {
        using (var cmd = new NpgsqlCommand(sql, c))
            cmd.ExecuteNonQuery();
    }

    private static string Script(string part, string name)
    {
        for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
        {
            string path = Path.Combine(d.FullName, part, "schema", name);
            if (File.Exists(path))
                return path;
        }
        throw new FileNotFoundException(name);
    }
}

[CollectionDefinition("PayrollCompany")]
public sealed class PayrollCompanyCollection : ICollectionFixture<PayrollCompany>
{
}
