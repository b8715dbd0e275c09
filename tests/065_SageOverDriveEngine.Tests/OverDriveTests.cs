using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sage.Data.Exchange.Engine;
using Sage.OverDrive.Engine;
using Xunit;

/// <summary>
/// One installation for the whole run: the product INI file (read through the native host stand-in)
/// names a local data folder, and the data-exchange engine keeps its store in a folder of its own.
/// </summary>
static class Installation
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "overdrive-" + Guid.NewGuid().ToString("N"));

    public static void Ensure()
    {
        if (Directory.Exists(Root))
            return;
        Directory.CreateDirectory(Root);
        File.WriteAllText(Path.Combine(Root, "ZENVATO260.ini"), "[Lib]\r\nDATAPATH=" + Path.Combine(Root, "data") + "\r\n");
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", Root);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "engine"));
        Directory.CreateDirectory(Sage.Zenvato.Common.ZenvatoPaths.DataPath);
    }
}

public class OverDriveConfigurationTests
{
    public OverDriveConfigurationTests() { Installation.Ensure(); }

    [Fact]
    public async Task CompanyScheduleIsSavedThroughTheEngineReadBackAndLoggedThenDisabled()
    {
        string guid = Guid.NewGuid().ToString("N");
        string path = Path.Combine(Installation.Root, "Acme") + "/";
        var config = new OverDriveConfiguration(guid, "Acme", path, "ACME", "srv");
        Assert.False(config.AnyScheduledTasks());

        config.BackupEnabled = true;
        config.DataSyncEnabled = true;
        config.SetBackupSchedule(TimeSpan.FromHours(2), new List<string> { "Monday", "Friday" });
        config.ToEmailNotificationParticipants = new List<string> { "owner@acme.test" };
        config.SaveConfiguration(null, true);

        var again = new OverDriveConfiguration(guid, "Acme", path, "ACME", "srv");
        Assert.True(again.BackupEnabled);
        Assert.Equal(new[] { "Monday", "Friday" }, again.BackupScheduleDays);
        Assert.Equal(TimeSpan.FromHours(2), again.BackupScheduledTime.TimeOfDay);
        Assert.Equal(new[] { "owner@acme.test" }, again.ToEmailNotificationParticipants);
        Assert.True(again.AnyScheduledTasks());
        Assert.True(OverDriveConfiguration.ScheduledBackupsOrDataSyncExist);
        // The shared data file lists the company by its data-source identifier (guid.folder).
        var file = new OverDriveDataFile().FileContents;
        Assert.Contains(guid + ".Acme", file.CloudBackupsScheduled);
        Assert.Contains(guid + ".Acme", file.DataSyncScheduled);

        // With Sage Drive, an interval shorter than the data syncs (one more to come) is not offered.
        Assert.Equal(new[] { "4 Hours", "12 Hours", "Day", "As Often as Possible" },
            OverDriveConfiguration.GetValidIntervalOptions(true, true).Select(o => o.Key));

        // Each engine run is in its log, for the company's dataset.
        var log = await new OverDriveEventLog(guid, path).GetLogEntries(50, DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1));
        Assert.Contains(log, e => e.Operation == "UpdateSettings" && e.Dataset == guid + ".Acme");

        again.DisableAllSchedules();
        var disabled = new OverDriveConfiguration(guid, "Acme", path, "ACME", "srv");
        Assert.False(disabled.BackupEnabled);
        Assert.False(disabled.AnyScheduledTasks());
        Assert.DoesNotContain(guid + ".Acme", new OverDriveDataFile().FileContents.CloudBackupsScheduled);
    }

    [Fact]
    public void ASaveThatFailsDropsTheEdits()
    {
        // Saving with the credentials check re-registers the scheduled tasks in the Windows Task
        // Scheduler, which is not on this machine: the save fails.
        string path = Path.Combine(Installation.Root, "Bell");
        var config = new OverDriveConfiguration(Guid.NewGuid().ToString("N"), "Bell", path, "BELL", "srv");
        config.DataSyncEnabled = true;
        Assert.Throws<Exception>(() => config.SaveConfiguration(null));
        Assert.False(config.DataSyncEnabled);
    }
}

public class OverDriveAuthModelTests
{
    public OverDriveAuthModelTests() { Installation.Ensure(); }

    [Fact]
    public async Task SignInIsRefusedAndClearingTheTokenMarksItExpired()
    {
        // The Graph connectivity adapter's configuration, as the adapter keeps it in the engine.
        EngineLauncher.SetConnectivityAdapterConfigAsJson("Sage.Data.Exchange.GraphExcelAPI", "{\"TokenCache\":null}");
        var auth = new OverDriveAuthModel();

        await Assert.ThrowsAsync<InvalidOperationException>(() => auth.Authenticate());
        Assert.True(auth.Initialized);
        Assert.Equal(string.Empty, await auth.GetCurrentUser());

        auth.ClearToken();
        Assert.True(auth.IsTokenExpired());
        Assert.Equal(0, OverDriveAuthModel.GetDaysBeforeTokenExpiration());
    }
}
