using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

/// <summary>
/// The data-exchange client (001) run as a program with the accounting program's adapter
/// ("-appadapter:Sage.Data.Exchange.SyveVik.AppAdapter"), on a company database of its own.
/// </summary>
public class AdapterTests : IDisposable
{
    private const string Adapter = "-appadapter:Sage.Data.Exchange.SyveVik.AppAdapter";
    private const string Server = "127.0.0.1", Database = "zv_039_exchange", DbUser = "master", DbPassword = "<database-password>";
    private readonly string _home = Path.Combine(Path.GetTempPath(), "sde039-" + Guid.NewGuid().ToString("N"));
    private static readonly string Exe = Path.Combine(Path.GetDirectoryName(typeof(AdapterTests).Assembly.Location), "Sage.Data.Exchange.Client.exe");

    public void Dispose()
    {
        if (Directory.Exists(_home))
            Directory.Delete(_home, true);
    }

    private int Run(out string output, params string[] args)
    {
        return RunIn(out output, null, args);
    }

    // The product's folder (its INI) when given; the native stand-in is found from the program's
    // folder, also by the shadow-copying domain the client runs its work in.
    private int RunIn(out string output, string program, params string[] args)
    {
        Directory.CreateDirectory(_home);
        var start = new ProcessStartInfo("mono", "\"" + Exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Path.GetDirectoryName(Exe),
        };
        start.EnvironmentVariables["HOME"] = _home;
        start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(_home, "data");
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        start.EnvironmentVariables["LD_LIBRARY_PATH"] = Path.GetDirectoryName(Exe);
        if (program != null)
            start.EnvironmentVariables["ZENVATO_PROGRAM_DATA"] = program;
        using (var process = Process.Start(start))
        {
            var error = process.StandardError.ReadToEndAsync();
            output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode;
        }
    }

    private static JToken Read(string package, string entry)
    {
        using (var zip = ZipFile.OpenRead(package))
        using (var reader = new StreamReader(zip.GetEntry(entry).Open()))
            return JToken.Parse(reader.ReadToEnd());
    }

    // A package built for the adapter lists what it takes in: the customer verb's properties, no data.
    [Fact]
    public void BuildListsTheCustomerVerbsProperties()
    {
        string package = Path.Combine(_home, "empty.zip"), output;
        Assert.Equal(0, Run(out output, "-engine:SourceEngine", "-operation:build", Adapter, "-dataset:" + Database, "-package:" + package));
        var customer = Read(package, "manifest.json")["Resources"].Single();
        Assert.Equal("customer", (string)customer["Name"]);
        Assert.Equal(new[] { "id", "customerId", "name", "isInactive" }, customer["Properties"].Select(p => (string)p));
        Assert.Equal(0, (int)customer["Count"]);
    }

    // The company's customers would go out to a package and a package of two customers come back in;
    // both open the company through the program's outside-program API (107), whose session licensing
    // stays in force: with no registered product (no serial number in the product INI) the API's
    // global context refuses to open, so each run ends with that refusal and no customer comes in.
    [Fact]
    public void ExportAndImportEndInTheApisLicenceRefusal()
    {
        MakeCompany("INSERT INTO customers (guid, customerid, customer_bill_name, customerisinactive) VALUES " +
            "('\\x00000000000000000000000000000001', 'ARCHER', 'Archer Nursery', 0), ('\\x00000000000000000000000000000002', 'BAKER', 'Baker Farms', 1)");
        string program = Path.Combine(_home, "program"), data = Path.Combine(program, "data") + "/";
        Directory.CreateDirectory(data);
        File.WriteAllText(Path.Combine(program, "ZENVATO260.ini"), "[Lib]\nDATAPATH=" + data + "\n[Install]\nProgramPath=" + program + "\n");
        File.WriteAllText(Path.Combine(data, "~PVSW~.LOC"), Server + "\r\n");

        string output, incoming = Path.Combine(_home, "incoming.zip");
        Assert.Equal(1, RunIn(out output, program, "-engine:SourceEngine", "-operation:export", Adapter, "-dataset:" + Database, "-package:" + Path.Combine(_home, "customers.zip")));
        Assert.Equal("Sage.Zenvato.Domain.Exceptions.ConfigurationException", (string)JObject.Parse(output)["InnerError"]["ErrorType"]);

        Assert.Equal(0, RunIn(out output, program, "-engine:SourceEngine", "-operation:build", Adapter, "-dataset:" + Database, "-package:" + incoming));
        using (var archive = ZipFile.Open(incoming, ZipArchiveMode.Update))
        {
            archive.GetEntry("data/customer.json").Delete();
            using (var writer = new StreamWriter(archive.CreateEntry("data/customer.json").Open()))
                writer.Write("[{\"customerId\":\"CARTER\",\"name\":\"Carter Landscaping\",\"isInactive\":false},{\"customerId\":\"DUNN\",\"name\":\"Dunn Orchards\",\"isInactive\":false}]");
        }
        Assert.Equal(1, RunIn(out output, program, "-package:" + incoming, Adapter));
        Assert.Equal("Sage.Zenvato.Domain.Exceptions.ConfigurationException", (string)JObject.Parse(output)["InnerError"]["ErrorType"]);

        using (var c = new NpgsqlConnection(Connection(Database)))
        using (var cmd = new NpgsqlCommand("SELECT count(*) FROM customers", c))
        {
            c.Open();
            Assert.Equal(2L, (long)cmd.ExecuteScalar());
        }
    }

    private static string Connection(string database)
    {
        return string.Format("Host={0};Database={1};Username={2};Password={3}", Server, database, DbUser, DbPassword);
    }

    private static void MakeCompany(string rows)
    {
        using (var c = new NpgsqlConnection(Connection("postgres")))
        using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
        {
            c.Open();
            cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (var c = new NpgsqlConnection(Connection(Database)))
        {
            c.Open();
            foreach (string sql in new[] { File.ReadAllText(Script()), rows,
                "INSERT INTO company (guid, companyname, dbnserver, dbn, iscashbasis) VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Bellwether Garden Supply', '127.0.0.1', '" + Database + "', 0)" })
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
