using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The data-exchange client run as a program (its Main re-runs itself in a shadow-copying domain).</summary>
public class ClientTests : IDisposable
{
    private readonly string _home = Path.Combine(Path.GetTempPath(), "sde-" + Guid.NewGuid().ToString("N"));
    private static readonly string Exe = Path.Combine(Path.GetDirectoryName(typeof(ClientTests).Assembly.Location), "Sage.Data.Exchange.Client.exe");

    public void Dispose()
    {
        Directory.Delete(_home, true);
    }

    private int Run(out string output, params string[] args)
    {
        Directory.CreateDirectory(_home);
        var start = new ProcessStartInfo("mono", "\"" + Exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Path.GetDirectoryName(Exe),
        };
        // The engine's store lives under the local application data folder: a fresh one per test.
        start.EnvironmentVariables["HOME"] = _home;
        start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(_home, "data");
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (var process = Process.Start(start))
        {
            var error = process.StandardError.ReadToEndAsync();
            output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode;
        }
    }

    [Fact]
    public void UnknownEngineExitsOneWithTheJsonError()
    {
        string output;
        Assert.Equal(1, Run(out output, "-engine:Bogus", "-operation:build", "-package:" + Path.Combine(_home, "p.zip")));
        var error = JObject.Parse(output);
        Assert.Equal("System.ArgumentException", (string)error["ErrorType"]);
        Assert.Equal("Failed to find engine with name 'Bogus'", (string)error["Message"]);
    }

    [Fact]
    public void BuildMakesAPackageThatNamesItsEngine()
    {
        string package = Path.Combine(_home, "out", "customers.zip"), output;
        Assert.Equal(0, Run(out output, "-engine:SourceEngine", "-operation:build", "-dataset:Bellwether", "-package:" + package));
        Assert.Equal("OK, operation completed successfully.", output.Trim());
        using (var zip = ZipFile.OpenRead(package))
        using (var reader = new StreamReader(zip.GetEntry("manifest.json").Open()))
        {
            var manifest = JObject.Parse(reader.ReadToEnd());
            Assert.Equal("TargetEngine", (string)manifest["EngineType"]);
            Assert.Equal("Bellwether", (string)manifest["Dataset"]);
        }

        // Given only the package, the client takes the engine from it and imports, which needs an
        // application adapter: the failure is logged, and the event log engine reads it back.
        Assert.Equal(1, Run(out output, "-package:" + package));
        Assert.Contains("needs a value for 'appAdapter'", (string)JObject.Parse(output)["Message"]);
        Assert.Equal(0, Run(out output, "-engine:EventLog", "-operation:Retrieve", "-severity:Error"));
        var entry = (JObject)JArray.Parse(output).Single();
        Assert.Equal("TargetEngine", (string)entry["EngineType"]);
        Assert.Equal("Import", (string)entry["Operation"]);
        Assert.StartsWith("Failed: ", (string)entry["Message"]);
    }

    [Fact]
    public void CreateShadowCopyStartsACopyOfTheProgramAndReturnsAtOnce()
    {
        string package = Path.Combine(_home, "shadow.zip"), output;
        Assert.Equal(0, Run(out output, "-engine:SourceEngine", "-operation:build", "-package:" + package, "/createShadowCopy:true"));
        string copy = Directory.GetFiles(Path.Combine(_home, "data"), "Sage.Data.Exchange.Client.ShadowCopy.exe", SearchOption.AllDirectories).Single();
        Assert.Contains(Path.Combine("ShadowCopies", "Sage Data Exchange"), copy);
        // The copy does the work in its own process.
        for (int i = 0; i < 100 && !File.Exists(package); i++)
            System.Threading.Thread.Sleep(100);
        Assert.True(File.Exists(package));
        System.Threading.Thread.Sleep(1000); // lets the copy finish its log entry before the folder goes
    }
}
