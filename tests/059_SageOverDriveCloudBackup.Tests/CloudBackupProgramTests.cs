using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Sage.OverDrive.CloudBackup;
using Sage.OverDrive.Engine;
using Sage.Zenvato.UI.SageOverDrive;
using Xunit;

/// <summary>
/// The cloud backup program run as the main program starts it: the 14 arguments of
/// CloudBackupArguments.GetArguments on its command line, a flag map and the dashboards map made by the
/// starting process. One installation (product INI with a local data folder, engine store) for the run.
/// </summary>
public class CloudBackupProgramTests
{
    static readonly string Root = Path.Combine(Path.GetTempPath(), "zv059-" + Guid.NewGuid().ToString("N"));
    static readonly string Bin = Path.GetDirectoryName(typeof(CloudBackupProgramTests).Assembly.Location);

    public CloudBackupProgramTests()
    {
        if (Directory.Exists(Root))
            return;
        Directory.CreateDirectory(Path.Combine(Root, "data"));
        File.WriteAllText(Path.Combine(Root, "ZENVATO260.ini"), "[Lib]\r\nDATAPATH=" + Path.Combine(Root, "data") + "\r\n");
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", Root);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "engine"));
    }

    static int Run(string arguments, out string output)
    {
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "Sage.OverDrive.CloudBackup.exe") + "\" " + arguments)
        {
            UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Bin,
        };
        using (var process = Process.Start(start))
        {
            output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            Assert.True(process.WaitForExit(120000), "the program did not end");
            return process.ExitCode;
        }
    }

    static OverDriveConfiguration ScheduledCompany(string guid, string path)
    {
        var config = new OverDriveConfiguration(guid, "Bell", path, "BELL", "srv");
        config.BackupEnabled = true;
        config.DataSyncEnabled = true;
        config.SetBackupSchedule(TimeSpan.FromHours(23), new List<string> { "Tuesday" });
        config.SaveConfiguration(null, true);
        return config;
    }

    // DISABLE_BACKUP_SCHEDULED_TASK: Main reads both maps, loads the company's configuration through the
    // engine and turns its scheduled backups and data sync off. Mono keeps named maps within one
    // process, so Main runs in this process, which made the maps as the starting program does.
    [Fact]
    public void DisableOperationReadsTheMapsAndTurnsTheCompanySchedulesOff()
    {
        string guid = Guid.NewGuid().ToString("N"), path = Path.Combine(Root, "Bell") + "/";
        Assert.True(ScheduledCompany(guid, path).AnyScheduledTasks());

        string flagsName = "zv059flags" + guid, dashName = "zv059dash" + guid;
        byte[] dashboards = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(new DashboardObject
        {
            Expenses = new List<AccountInformation> { new AccountInformation { Guid = Guid.NewGuid(), ID = "1000", Description = "Cash" } },
            Incomes = new List<AccountInformation>(), Budgets = new List<AccountInformation>(),
            Top3Expenses = new List<AccountInformation>(), Top3Incomes = new List<AccountInformation>(),
        }));
        using (var flags = MemoryMappedFile.CreateNew(flagsName, 4))
        using (var dash = MemoryMappedFile.CreateNew(dashName, dashboards.Length))
        {
            using (var view = dash.CreateViewAccessor())
                view.WriteArray(0, dashboards, 0, dashboards.Length);

            string arguments = CloudBackupArguments.GetArguments(OverDriveInterface.ProcessOperation.DISABLE_BACKUP_SCHEDULED_TASK,
                guid, "Bell", path, "srv", "BELL", flagsName, "admin", "1", "C1", "Accounting", false, dashName, dashboards.Length);
            var main = typeof(CloudBackupStartInfo).Assembly.EntryPoint;
            main.Invoke(null, new object[] { SplitCommandLine(arguments) });
        }

        Assert.Equal("1000 - Cash", CloudBackupStartInfo.Instance.DashboardInfo.Expenses[0].GetDescriptionId());
        var after = new OverDriveConfiguration(guid, "Bell", path, "BELL", "srv");
        Assert.False(after.BackupEnabled);
        Assert.False(after.DataSyncEnabled);
        Assert.False(after.AnyScheduledTasks());
    }

    // The settings form of OFFICE365_ONBOARD opens its dashboards panel although the expense account saved
    // for the company is no longer among the company's expense accounts. The start info is parsed for an
    // operation without the progress dialog: Mono posts that dialog's completion to the first UI thread of
    // the process, which an earlier test here may have ended.
    [Fact]
    public void SettingsOpenWhenASavedDashboardAccountIsGone()
    {
        string guid = Guid.NewGuid().ToString("N"), path = Path.Combine(Root, "Dale") + "/";
        var config = new OverDriveConfiguration(guid, "Dale", path, "DALE", "srv");
        config.ExpenseAccounts = new List<Guid> { Guid.NewGuid() };
        config.SaveConfiguration(null, true);

        string flagsName = "zv059flags" + guid, dashName = "zv059dash" + guid;
        byte[] dashboards = Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(new DashboardObject
        {
            Expenses = new List<AccountInformation> { new AccountInformation { Guid = Guid.NewGuid(), ID = "1000", Description = "Cash" } },
            Incomes = new List<AccountInformation>(), Budgets = new List<AccountInformation>(),
            Top3Expenses = new List<AccountInformation>(), Top3Incomes = new List<AccountInformation>(),
        }));
        bool shown = false;
        Exception failure = null;
        using (var flags = MemoryMappedFile.CreateNew(flagsName, 4))
        using (var dash = MemoryMappedFile.CreateNew(dashName, dashboards.Length))
        {
            using (var view = dash.CreateViewAccessor())
                view.WriteArray(0, dashboards, 0, dashboards.Length);
            string[] arguments = SplitCommandLine(CloudBackupArguments.GetArguments(OverDriveInterface.ProcessOperation.DISABLE_BACKUP_SCHEDULED_TASK,
                guid, "Dale", path, "srv", "DALE", flagsName, "admin", "1", "C1", "Accounting", false, dashName, dashboards.Length));

            var ui = new Thread(() =>
            {
                Application.ThreadException += (s, e) => failure = failure ?? e.Exception;
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is O365Settings || f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // The user opens the dashboards tab, then closes the form.
                        TabControl tabs = form.Controls.Find("m_TabControl", true).OfType<TabControl>().FirstOrDefault();
                        TabPage dashboardsTab = tabs?.TabPages.Cast<TabPage>().FirstOrDefault(t => t.Controls.OfType<O365DashboardsPanel>().Any());
                        if (dashboardsTab != null && tabs.SelectedTab != dashboardsTab)
                        {
                            tabs.SelectedTab = dashboardsTab;
                            shown = true;
                            continue;
                        }
                        form.Close();
                    }
                };
                timer.Start();
                try
                {
                    Assert.True(CloudBackupStartInfo.Instance.Initialize(arguments));
                    CloudBackupConfigController.ConfigureOffice365Settings();
                }
                catch (Exception e)
                {
                    failure = failure ?? e;
                }
                timer.Stop();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000), "the program did not end");
        }
        Assert.Null(failure);
        Assert.True(shown);
    }

    /// <summary>The command line split into arguments by the shell's own rules (as the program receives it).</summary>
    static string[] SplitCommandLine(string arguments)
    {
        var start = new ProcessStartInfo("/usr/bin/printf", "\"%s\\0\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
        using (var process = Process.Start(start))
        {
            string text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return text.TrimEnd('\0').Split('\0');
        }
    }

    // A flag map the starting process did not make ends the program before any operation runs.
    [Fact]
    public void MissingFlagMapStopsTheProgramBeforeTheOperation()
    {
        string guid = Guid.NewGuid().ToString("N"), path = Path.Combine(Root, "Acme") + "/";
        ScheduledCompany(guid, path);

        string arguments = CloudBackupArguments.GetArguments(OverDriveInterface.ProcessOperation.DISABLE_BACKUP_SCHEDULED_TASK,
            guid, "Acme", path, "srv", "ACME", "zv059-no-such-map", "admin", "1", "C1", "Accounting");
        Assert.NotEqual(0, Run(arguments, out string output));
        Assert.Contains("FileNotFoundException", output);
        Assert.True(new OverDriveConfiguration(guid, "Acme", path, "ACME", "srv").AnyScheduledTasks());
    }

    // Any other count than 14 is refused with a message before anything is read: here the arguments
    // without the dashboard size.
    [Fact]
    public void WrongArgumentCountIsRefused()
    {
        string guid = Guid.NewGuid().ToString("N"), path = Path.Combine(Root, "Cole") + "/";
        ScheduledCompany(guid, path);
        string[] arguments = SplitCommandLine(CloudBackupArguments.GetArguments(OverDriveInterface.ProcessOperation.DISABLE_BACKUP_SCHEDULED_TASK,
            guid, "Cole", path, "srv", "COLE", "", "admin", "1", "C1", "Accounting")).Take(13).ToArray();

        int boxes = 0;
        var ui = new Thread(() =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    boxes++;
                    box.Close();
                }
            };
            timer.Start();
            typeof(CloudBackupStartInfo).Assembly.EntryPoint.Invoke(null, new object[] { arguments });
            timer.Stop();
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        Assert.True(ui.Join(60000), "the program did not end");
        Assert.Equal(1, boxes);
        Assert.True(new OverDriveConfiguration(guid, "Cole", path, "COLE", "srv").AnyScheduledTasks());
    }

    // The cloud sign-in (the engine's Graph client stand-in) refuses: nobody is signed in afterwards,
    // there is no backup location, and the dialogs are told the sign-in ended.
    [Fact]
    public void RefusedSignInLeavesNobodySignedIn()
    {
        int finished = 0;
        EventHandler count = (s, e) => finished++;
        CloudBackupConfigController.AuthenticationFinished += count;
        try
        {
            CloudBackupConfigController.SignIn().Wait();
        }
        finally
        {
            CloudBackupConfigController.AuthenticationFinished -= count;
        }
        Assert.Equal(1, finished);
        Assert.False(CloudBackupConfigController.SignedIn);
        Assert.Equal("", CloudBackupConfigController.SignedInAccount);
        Assert.Equal("", CloudBackupConfigController.BackupLocation);
    }
}
