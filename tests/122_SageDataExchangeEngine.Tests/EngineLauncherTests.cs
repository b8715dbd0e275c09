using System;
using System.Linq;
using System.IO;
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;
using Xunit;

/// <summary>The engine as the cloud backup part (065) runs it: through the launcher, in a process of its own.</summary>
public class EngineLauncherTests : IDisposable
{
    private const string AppAdapter = "Sage.Data.Exchange.SyveVik.AppAdapter";
    private readonly string _data = Path.Combine(Path.GetTempPath(), "sde-" + Guid.NewGuid().ToString("N"));

    public EngineLauncherTests()
    {
        // The engine's store lives under the local application data folder: a fresh one for the
        // processes the launcher starts.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", _data);
    }

    public void Dispose()
    {
        Directory.Delete(_data, true);
    }

    private static EngineLauncher Run(EngineType type, EngineOperation operation, string input = null, Action<EngineLauncherArguments> arguments = null)
    {
        var launcher = new EngineLauncher(type, operation, AppAdapter, null) { StandardInput = input };
        arguments?.Invoke(launcher.Arguments);
        launcher.Launch(true);
        return launcher;
    }

    [Fact]
    public void SettingsWrittenThroughStandardInputAreReadBack()
    {
        Assert.Equal("null", Run(EngineType.ConfigurationUtil, EngineOperation.ReadSettings).StandardOutput);

        var update = Run(EngineType.ConfigurationUtil, EngineOperation.UpdateSettings, "{\"DataSources\":[{\"Identifier\":\"g1.Acme\"}]}");
        Assert.Equal(0, update.ExitCode);
        Assert.Equal(string.Empty, update.StandardError);

        Assert.Equal("g1.Acme", (string)JObject.Parse(Run(EngineType.ConfigurationUtil, EngineOperation.ReadSettings).StandardOutput)["DataSources"][0]["Identifier"]);
    }

    [Fact]
    public void EventLogGivesTheRunsNewestFirstFilteredBySeverityCountAndDate()
    {
        Run(EngineType.ConfigurationUtil, EngineOperation.UpdateSettings, "{}", a => a.Dataset = "g1.Acme");
        Run(EngineType.ConfigurationUtil, EngineOperation.UpdateSettings, "{}", a => a.Dataset = "g2.Bell");

        var all = JArray.Parse(Run(EngineType.EventLog, EngineOperation.Retrieve).StandardOutput);
        Assert.Equal(new[] { "g2.Bell", "g1.Acme" }, all.Select(e => (string)e["Dataset"]));
        Assert.All(all, e => Assert.Equal("UpdateSettings", (string)e["Operation"]));

        Assert.Equal("g2.Bell", (string)JArray.Parse(Run(EngineType.EventLog, EngineOperation.Retrieve, null, a => a.Count = 1).StandardOutput).Single()["Dataset"]);
        Assert.Empty(JArray.Parse(Run(EngineType.EventLog, EngineOperation.Retrieve, null, a => a.Severity = LogSeverity.Error).StandardOutput));
        Assert.Empty(JArray.Parse(Run(EngineType.EventLog, EngineOperation.Retrieve, null, a => a.DateTo = DateTime.UtcNow.AddDays(-1)).StandardOutput));
    }
}
