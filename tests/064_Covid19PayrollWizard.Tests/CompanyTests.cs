using System;
using System.Data;
using System.IO;
using Covid19PayrollWizard.Sage50Adapter;
using Microsoft.Win32;
using Pervasive.Data.SqlClient;
using Xunit;

// The adapter's company: a company folder as the product leaves it (version.txt, ~PVSW~.LOC naming the
// database server, the .DAT files). Opening it recovers the database's master password: the CryptoAPI stand-in
// (stubs/advapi32) decrypts the credential of the first connection, which reads the encrypted master password.
// That credential is redacted in the first commit (a zeroed placeholder), so the connection carries no login
// and the open stops there.
public class CompanyTests
{
    private static string CompanyFolder(string version)
    {
        string folder = Path.Combine(Path.GetTempPath(), "zvcovid", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "version.txt"), version + "\r\n");
        File.WriteAllText(Path.Combine(folder, "~PVSW~.LOC"), "127.0.0.1\r\n");
        File.WriteAllText(Path.Combine(folder, "COMPANY.DAT"), "");
        return folder;
    }

    [Fact]
    public void OpeningACompanyStopsAtTheRedactedMasterPasswordConnection()
    {
        Exception e = Record.Exception(() => new Company(CompanyFolder("30.101")));
        Assert.IsType<PsqlException>(e);
        Assert.Contains("DetermineMasterPassword", e.StackTrace);
    }

    // Only versions 29 and 30 open; a version line too short to hold major, minor and flavour is not a company.
    [Fact]
    public void VersionGate()
    {
        Exception old = Record.Exception(() => new Company(CompanyFolder("28.101")));
        Assert.Equal("UnsupportedVersionException", old.GetType().Name);
        Assert.Throws<InvalidDataException>(() => new Company(CompanyFolder("30.1")));
    }

    // The company list comes from the product's open history (each folder once); a folder that doesn't open is
    // left out of the list rather than failing it.
    [Fact]
    public void CompanyListFromOpenHistorySkipsWhatDoesNotOpen()
    {
        const string history = @"HKEY_CURRENT_USER\Software\Zenvato\Version\29\Open History\PAW";
        string folder = CompanyFolder("30.101");
        Registry.SetValue(history, "Company0", folder);
        Registry.SetValue(history, "Company1", folder);
        try
        {
            DataTable list = new Sage50Adapter().GetCompanyList();
            Assert.Equal(6, list.Columns.Count);
            Assert.Empty(list.Rows);
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Zenvato\Version\29");
        }
    }
}

// Each call of an open company gives its database connection back: loading the pay types again and again
// holds no more connections open on the company's database.
[Collection("PayrollCompany")]
public class CompanyConnectionTests
{
    private readonly PayrollCompany m_company;

    public CompanyConnectionTests(PayrollCompany company)
    {
        m_company = company;
    }

    [Fact]
    public void LoadingPayTypesLeavesNoConnectionOpen()
    {
        Company company = m_company.Open();
        long before = Connections();
        for (int i = 0; i < 3; i++)
            Assert.Equal(4, company.LoadPayLevelFields().Rows.Count);
        Assert.Equal(before, Connections());
    }

    private long Connections()
    {
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", PayrollCompany.Server, PayrollCompany.DbUser, PayrollCompany.DbPassword);
        using (var c = new Npgsql.NpgsqlConnection(admin))
        using (var cmd = new Npgsql.NpgsqlCommand("SELECT count(*) FROM pg_stat_activity WHERE datname = @d", c))
        {
            c.Open();
            cmd.Parameters.AddWithValue("d", (m_company.Folder + "\\").ToLowerInvariant());
            return (long)cmd.ExecuteScalar();
        }
    }
}
