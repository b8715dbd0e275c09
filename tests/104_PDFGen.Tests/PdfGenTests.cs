using System;
using System.Diagnostics;
using System.IO;
using Npgsql;
using Xunit;

/// <summary>
/// The PDF generator (104) started as the network data collector (069) starts it:
/// PrintPdfs &lt;company database&gt; &lt;company data path&gt; &lt;output folder&gt;.
/// </summary>
public class PdfGenTests : IDisposable
{
    private const string Server = "127.0.0.1", Database = "zv_104_pdfgen", DbUser = "master", DbPassword = "<database-password>", Global = "syvevik2026_zv104";
    private readonly string _home = Path.Combine(Path.GetTempPath(), "pdfgen104-" + Guid.NewGuid().ToString("N"));
    private static readonly string Exe = Path.Combine(Path.GetDirectoryName(typeof(PdfGenTests).Assembly.Location), "Sage.Zenvato.Network.PDFGen.exe");

    public void Dispose()
    {
        if (Directory.Exists(_home))
            Directory.Delete(_home, true);
    }

    // The company has an unprinted invoice, but the outside-program API that the generator opens first
    // refuses: with no serial number in the product INI the product is not registered; with one, the
    // global database's licence check finds no user that the serial number allows. The run ends with that
    // refusal and no PDF is written.
    [Fact]
    public void PrintPdfsEndsInTheApisLicenceRefusal()
    {
        MakeCompany();
        string error = PrintPdfs("");
        Assert.Contains("Sage.Zenvato.Domain.Exceptions.ConfigurationException", error);
        Assert.Contains("ProductLicense.AcquireLicense", error);

        // The global database of the data path, as the engine's directory lists it (050 finds it by its name's prefix and its data path).
        string data = Path.Combine(_home, "program", "data") + "/", directory = Path.Combine(_home, ".config", "Pervasive");
        Directory.CreateDirectory(directory);
        File.WriteAllText(Path.Combine(directory, "dbnames.cfg"), Global + "\t" + data + "\t" + data + "\n");
        MakeDatabase(Global, File.ReadAllText(Path.Combine(Path.GetDirectoryName(Script()), "global.sql")));
        error = PrintPdfs("[Install]\nSerialNo=1234567890\n");
        Assert.Contains("LicenseNotAvailableException", error);
        Assert.Contains("ProductLicense.AcquireLicense", error);
    }

    private string PrintPdfs(string ini)
    {
        string program = Path.Combine(_home, "program"), data = Path.Combine(program, "data") + "/", output = Path.Combine(_home, "pdfs");
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(program, "ZENVATO260.ini"), "[Lib]\nDATAPATH=" + data + "\n[Install]\nProgramPath=" + program + "\n" + ini);
        File.WriteAllText(Path.Combine(data, "~PVSW~.LOC"), Server + "\r\n");

        var start = new ProcessStartInfo("mono", string.Format("\"{0}\" PrintPdfs {1} \"{2}\" \"{3}\"", Exe, Database, data, output))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Path.GetDirectoryName(Exe),
        };
        start.EnvironmentVariables["HOME"] = _home;
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        start.EnvironmentVariables["LD_LIBRARY_PATH"] = Path.GetDirectoryName(Exe);
        start.EnvironmentVariables["ZENVATO_PROGRAM_DATA"] = program;
        string error;
        int exitCode;
        using (var process = Process.Start(start))
        {
            var stdout = process.StandardOutput.ReadToEndAsync();
            error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            exitCode = process.ExitCode;
        }

        Assert.NotEqual(0, exitCode);
        Assert.False(Directory.Exists(output) && Directory.GetFiles(output).Length > 0);
        return error;
    }

    private static void MakeCompany()
    {
        MakeDatabase(Database, File.ReadAllText(Script()),
            "INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES ('\\x0104030405060708090a0b0c0d0e0f10', 'Pdf Garden Supply', '127.0.0.1', '" + Database + "')",
            "INSERT INTO jrnlhdr (jrnlkey_journal, journalex, journalguid, reference, mainamount, transactiondate) VALUES (3, 0, '\\x00000000000000000000000000000104', '10104', 125.50, '2026-03-01')");
    }

    private static void MakeDatabase(string name, params string[] sqls)
    {
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
        using (var c = new NpgsqlConnection(admin))
        using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + name + "; CREATE DATABASE " + name, c))
        {
            c.Open();
            cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + name)))
        {
            c.Open();
            foreach (string sql in sqls)
                using (var cmd = new NpgsqlCommand(sql, c))
                    cmd.ExecuteNonQuery();
        }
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
