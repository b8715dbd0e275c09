using System;
using System.Configuration;
using System.IO;
using System.Linq;
using ApplicationDeploymentService;
using BelroNo;
using Microsoft.Win32;
using VallaBex;
using Xunit;
using ZenroFen;

// One update cycle of SampleApp, wired as the update shell would: AppDeployBus over the ZenroFen client
// (talking to the deployment service stand-in), the registry repositories and the signing certificate.
public class UpdateCycleTests : IDisposable
{
    static readonly string Root = Environment.Is64BitOperatingSystem
        ? @"SOFTWARE\Wow6432Node\Sage Payment Solutions\Application Deployment"
        : @"SOFTWARE\Sage Payment Solutions\Application Deployment";
    static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appdeploy-sample");
    readonly string _dir = Path.Combine(Path.GetTempPath(), "vallabex-" + Guid.NewGuid().ToString("N"));
    readonly object _oldInstallDir;
    readonly DeploymentServer _server;
    readonly AppDeployBus _bus;

    public UpdateCycleTests()
    {
        CopyDir(Path.Combine(Sample, "server"), Path.Combine(_dir, "server"));
        using (var k = Registry.LocalMachine.CreateSubKey(Root))
        {
            _oldInstallDir = k.GetValue("Installation Directory");
            k.SetValue("Installation Directory", Path.Combine(_dir, "install"));
        }
        using (var k = Registry.CurrentUser.CreateSubKey(Root + @"\Applications\SampleApp"))
        {
            k.SetValue("Version", "1.0.0.0");
            k.SetValue("ExePath", "");
            k.SetValue("RootPath", "");
        }
        _server = new DeploymentServer(Path.Combine(_dir, "server"), ConfigurationManager.AppSettings["AppDeployServiceUrl"]);
        _server.Start();

        var commandLine = new CommandLineService(new[] { "AppDeploy.exe", Path.Combine(Sample, "client", "SampleApp.deployment") });
        commandLine.Initialize();
        var installLog = new InstallLogService(_dir, commandLine);
        _bus = new AppDeployBus(new ZenroFen.ZenroFen(installLog), new AppConfigurationRegistry(), installLog, new CertificateManager(),
            commandLine, new AppDeployConfigurationRegistry(), new LogService(_dir));
        _bus.GetConfiguration();
    }

    public void Dispose()
    {
        _server.Dispose();
        Registry.CurrentUser.DeleteSubKeyTree(Root + @"\Applications\SampleApp", false);
        using (var k = Registry.LocalMachine.CreateSubKey(Root))
        {
            if (_oldInstallDir == null) k.DeleteValue("Installation Directory"); else k.SetValue("Installation Directory", _oldInstallDir);
        }
        Directory.Delete(_dir, true);
    }

    static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
    }

    string AppRoot => Path.Combine(_dir, "install", "Applications", "SampleApp");
    static string RecordedVersion => (string)Registry.CurrentUser.OpenSubKey(Root + @"\Applications\SampleApp").GetValue("Version");
    static void NoProgress(object s, TordalorAppDeployModels.DeploymentProgress p) { }

    [Fact]
    public void DownloadsVerifiesAndInstallsTheNewVersion()
    {
        Assert.True(_bus.CheckForUpdateAsync(NoProgress).Result.Result);
        Assert.True(_bus.Context.DeploymentManifest.UpdateAvailable);

        var download = _bus.DownloadUpdateAsync(NoProgress).Result;
        Assert.True(download.Result, download.Error);
        var install = _bus.InstallUpdateAsync(NoProgress).Result;
        Assert.True(install.Result, install.Error);

        string versionDir = Path.Combine(AppRoot, "2.0.0.0");
        Assert.Equal(new[] { versionDir }, Directory.GetDirectories(AppRoot));
        Assert.Equal(File.ReadAllBytes(Path.Combine(_dir, "server", "SampleApp", "package", "readme.txt")), File.ReadAllBytes(Path.Combine(versionDir, "readme.txt")));
        Assert.Equal("2.0.0.0", RecordedVersion);
        Assert.Equal(Path.Combine(versionDir, "SampleApp.sh"), Registry.CurrentUser.OpenSubKey(Root + @"\Applications\SampleApp").GetValue("ExePath"));
        Assert.Contains("Reading configuration SampleApp", File.ReadAllText(Path.Combine(_dir, DateTime.Now.ToString("MMddyyyy") + ".log")));
    }

    [Fact]
    public void AFileWithABadDigestRollsTheDownloadBack()
    {
        File.AppendAllText(Path.Combine(_dir, "server", "SampleApp", "package", "readme.txt"), "tampered");
        Assert.True(_bus.CheckForUpdateAsync(NoProgress).Result.Result);

        var download = _bus.DownloadUpdateAsync(NoProgress).Result;
        Assert.False(download.Result);
        Assert.Equal("Invalid digest for file [readme.txt].", download.Error);
        Assert.NotEmpty(Directory.GetFileSystemEntries(AppRoot));

        Assert.True(_bus.RollbackUpdateAsync(NoProgress).Result.Result);
        Assert.Empty(Directory.GetFileSystemEntries(AppRoot));
        Assert.Equal("1.0.0.0", RecordedVersion);
    }

    [Fact]
    public void AnExistingVersionFolderGetsASuffix()
    {
        Directory.CreateDirectory(Path.Combine(AppRoot, "2.0.0.0"));
        _bus.CheckForUpdateAsync(NoProgress).Wait();
        _bus.DownloadUpdateAsync(NoProgress).Wait();

        Assert.True(_bus.InstallUpdateAsync(NoProgress).Result.Result);
        Assert.True(File.Exists(Path.Combine(AppRoot, "2.0.0.0_0", "SampleApp.sh")));
        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(AppRoot, "2.0.0.0")));
    }

    [Fact]
    public void AMissingEntryPointFailsTheInstallAndRollsItBack()
    {
        string json = Path.Combine(_dir, "server", "SampleApp", "deployment.json");
        File.WriteAllText(json, File.ReadAllText(json).Replace("\"SampleApp.sh\"", "\"Missing.exe\""));
        _bus.CheckForUpdateAsync(NoProgress).Wait();
        Assert.True(_bus.DownloadUpdateAsync(NoProgress).Result.Result);

        var install = _bus.InstallUpdateAsync(NoProgress).Result;
        Assert.Equal("Unable to locate entry point.", install.Error);
        Assert.True(Directory.Exists(Path.Combine(AppRoot, "2.0.0.0")));

        Assert.True(_bus.RollbackUpdateAsync(NoProgress).Result.Result);
        Assert.Empty(Directory.GetFileSystemEntries(AppRoot));
        Assert.Equal("1.0.0.0", RecordedVersion);
    }
}
