using System;
using System.IO;
using BelroNo;
using Microsoft.Win32;
using TordalorAppDeployModels;
using Xunit;

// The deployment records live in Mono's registry (files under /etc/mono/registry and ~/.mono/registry).
public class RegistryRepositoryTests : IDisposable
{
    static readonly string Root = Environment.Is64BitOperatingSystem
        ? @"SOFTWARE\Wow6432Node\Sage Payment Solutions\Application Deployment"
        : @"SOFTWARE\Sage Payment Solutions\Application Deployment";
    readonly string _appId = "Test" + Guid.NewGuid().ToString("N");

    static void WriteRecord(RegistryKey hive, string appId, string version)
    {
        using (var k = hive.CreateSubKey(Root + @"\Applications\" + appId))
        {
            k.SetValue("Version", version);
            k.SetValue("ExePath", @"C:\Apps\" + appId + @"\" + version + @"\App.exe");
            k.SetValue("RootPath", @"C:\Apps\" + appId);
        }
    }

    public void Dispose()
    {
        foreach (var hive in new[] { Registry.CurrentUser, Registry.LocalMachine })
            hive.DeleteSubKeyTree(Root + @"\Applications\" + _appId, false);
    }

    [Fact]
    public void ReadsAndUpdatesTheCurrentUsersRecord()
    {
        WriteRecord(Registry.CurrentUser, _appId, "1.0.0.0");
        var repo = new AppConfigurationRegistry();

        var conf = repo.GetConfiguration(_appId);
        Assert.Equal("1.0.0.0", conf.CurrentVersion);
        Assert.Equal(@"C:\Apps\" + _appId, conf.RootDirectory);
        Assert.False(conf.IsInstalledForAllUsers);

        conf.CurrentVersion = "2.0.0.0";
        conf.EntryPoint = @"C:\Apps\" + _appId + @"\2.0.0.0\App.exe";
        repo.UpdateConfiguration(conf);

        var again = repo.GetConfiguration(_appId);
        Assert.Equal("2.0.0.0", again.CurrentVersion);
        Assert.Equal(conf.EntryPoint, again.EntryPoint);
    }

    [Fact]
    public void MachineRecordIsForAllUsersAndIsUpdatedInItsOwnHive()
    {
        WriteRecord(Registry.LocalMachine, _appId, "1.0.0.0");
        var repo = new AppConfigurationRegistry();

        var conf = repo.GetConfiguration(_appId);
        Assert.True(conf.IsInstalledForAllUsers);
        conf.CurrentVersion = "3.0.0.0";
        repo.UpdateConfiguration(conf);

        Assert.Null(Registry.CurrentUser.OpenSubKey(Root + @"\Applications\" + _appId));
        Assert.Equal("3.0.0.0", Registry.LocalMachine.OpenSubKey(Root + @"\Applications\" + _appId).GetValue("Version"));
        Assert.Null(repo.GetConfiguration(_appId + "x"));
    }

    [Fact]
    public void ReadsTheToolsInstallationDirectory()
    {
        using (var k = Registry.LocalMachine.CreateSubKey(Root))
        {
            object old = k.GetValue("Installation Directory");
            k.SetValue("Installation Directory", "/opt/appdeploy");
            try
            {
                var conf = new AppDeployConfigurationRegistry().GetConfiguration();
                Assert.Equal("/opt/appdeploy", conf.InstallationDirectory);
                Assert.Equal(Path.Combine("/opt/appdeploy", "Applications"), conf.ApplicationsDirectory);
            }
            finally
            {
                if (old == null) k.DeleteValue("Installation Directory"); else k.SetValue("Installation Directory", old);
            }
        }
    }
}
