using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Npgsql;
using Sage.PEP.UploadService.StandIn;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.PEP;
using Xunit;

// The company's usage records and the workstations' activation events are collected and sent to the usage
// upload service (its stand-in on 127.0.0.1), on a company database and a global database of their own.
public class PEPUploadTests
{
    private const string Server = "127.0.0.1", User = "master", Password = "<database-password>";

    [Fact]
    public void UsageAndActivationEventsAreUploadedOnce()
    {
        OpenCompany("zv_047");

        // Two automatic backups on one day make one usage record that counts two.
        SaveBackupsAndActivation(2);

        var hidden = new[] { new HiddenFieldRecord { Name = "ProductSerialNumber", Value = "1234567890" } };
        using (var service = new PEPUploadServer(FreePort(), GenericPEPNames.PEACTHREE_APPLICATION_ID))
        {
            var result = new PEPDataUpload.PEPUploadResult();
            Assert.True(PEPDataUpload.Upload(CompanyContext.Instance, hidden, service.Url, false, result), result.ErrorMessage);
            Assert.True(result.Successful);

            string sent = service.Uploads.Single().ToString();
            Assert.Contains("Automatic Backup", sent);
            Assert.Contains("&lt;ActivationCount&gt;2&lt;/ActivationCount&gt;", sent);
            Assert.Contains("Internal_LicenseActivation: Info - WS1:Activated", sent);
            Assert.Contains("04030201-0605-0807-090a-0b0c0d0e0f10", sent);
        }
        // The activation event went out, so it is not sent again.
        Assert.Empty(ActivationModel.GetWorkstationActivationRecordsForPEP());
        CompanyContext.Instance.CloseCompany();
    }

    // A preview (collect only) sends nothing, so the activation event it shows stays to be sent.
    [Fact]
    public void PreviewLeavesActivationEventsToSend()
    {
        OpenCompany("zv_047_preview");

        SaveBackupsAndActivation(1);

        var hidden = new[] { new HiddenFieldRecord { Name = "ProductSerialNumber", Value = "1234567890" } };
        using (var service = new PEPUploadServer(FreePort(), GenericPEPNames.PEACTHREE_APPLICATION_ID))
        {
            var result = new PEPDataUpload.PEPUploadResult();
            Assert.True(PEPDataUpload.Upload(CompanyContext.Instance, hidden, service.Url, true, result), result.ErrorMessage);
            Assert.Empty(service.Uploads);
            Assert.Contains("Internal_LicenseActivation: Info - WS1:Activated", File.ReadAllText("PEPDataUpload.xml"));
        }
        Assert.Single(ActivationModel.GetWorkstationActivationRecordsForPEP());
        CompanyContext.Instance.CloseCompany();
    }

    // The installed product's INI (read by the native host's stand-in) names the data folder; the company and
    // global databases are made afresh under the given prefix and the company is opened on them.
    private static void OpenCompany(string prefix)
    {
        string programData = Path.Combine(Path.GetTempPath(), "zv_047");
        Directory.CreateDirectory(programData);
        File.WriteAllText(Path.Combine(programData, "ZENVATO260.ini"), "[Lib]\nDATAPATH=" + programData + "\n");
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", programData);

        CreateDatabase(prefix + "_company", "company.sql",
            "INSERT INTO company (guid, companyname) VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Bellwether Garden Supply')");
        CreateDatabase(prefix + "_global", "global.sql", null);
        CompanyContext.Instance.SetupConnectionStringInfo(Server, prefix + "_company", User, Password, "DEFAULT");
        CompanyContext.Instance.SetupConnectionStringInfo(Server, prefix + "_global", User, Password, "GLOBAL");
        CompanyContext.Instance.OpenCompany();
    }

    // Automatic backups by one user on one day, an hour apart, and the workstation's activation event.
    private static void SaveBackupsAndActivation(int backups)
    {
        for (int i = 0; i < backups; i++)
        {
            PEPUsage backup = new PEPUsage();
            backup.UserId = "anna";
            backup.UsageDate = new DateTime(2026, 3, 14, 9 + i, 0, 0);
            backup.TrackingType = 5;
            backup.TrackingId = "Automatic Backup";
            backup.MachineId = "WS1";
            backup.ActivationCount = 1;
            backup.MatchAndSave();
        }
        EnvironmentSetting activation = new EnvironmentSetting("WorkstationActivation", "WS1");
        activation.TextValue = "Activated";
        activation.DateTimeValue = new DateTime(2026, 3, 1);
        activation.Save();
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static void CreateDatabase(string name, string script, string rows)
    {
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, User, Password);
        using (var c = new NpgsqlConnection(admin))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + name + "; CREATE DATABASE " + name, c))
                cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + name)))
        {
            c.Open();
            using (var cmd = new NpgsqlCommand(File.ReadAllText(Schema(script)) + ";" + rows, c))
                cmd.ExecuteNonQuery();
        }
    }

    private static string Schema(string file)
    {
        for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
        {
            string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", file);
            if (File.Exists(path))
                return path;
        }
        throw new FileNotFoundException(file);
    }
}
