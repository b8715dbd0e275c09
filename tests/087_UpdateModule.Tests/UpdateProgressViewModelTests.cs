using System;
using System.Configuration;
using System.IO;
using System.Threading;
using ApplicationDeploymentService;
using BelroNo;
using Microsoft.Practices.Prism.Events;
using Microsoft.Win32;
using TordalorAppDeployInfrastructure;
using UpdateModule;
using VallaBex;
using Xunit;
using ZenroFen;

// The view model below the WPF view (which does not run under Mono), driven by the real AppDeployBus as
// the update shell wires it, against the deployment service stand-in and Mono's registry.
public class UpdateProgressViewModelTests : IDisposable
{
    static readonly string Root = Environment.Is64BitOperatingSystem
        ? @"SOFTWARE\Wow6432Node\Sage Payment Solutions\Application Deployment"
        : @"SOFTWARE\Sage Payment Solutions\Application Deployment";
    static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appdeploy-sample");
    readonly string _dir = Path.Combine(Path.GetTempPath(), "updatemodule-" + Guid.NewGuid().ToString("N"));
    readonly object _oldInstallDir;
    readonly DeploymentServer _server;
    readonly AppDeployBus _bus;
    readonly InstallLogService _installLog;
    readonly EventAggregator _events = new EventAggregator();

    public UpdateProgressViewModelTests()
    {
        string pkg = Path.Combine(_dir, "server", "SampleApp", "package");
        Directory.CreateDirectory(pkg);
        foreach (var f in Directory.GetFiles(Path.Combine(Sample, "server", "SampleApp"), "*", SearchOption.AllDirectories))
            File.Copy(f, f.Replace(Path.Combine(Sample, "server"), Path.Combine(_dir, "server")));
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
        _installLog = new InstallLogService(_dir, commandLine);
        _bus = new AppDeployBus(new ZenroFen.ZenroFen(_installLog), new AppConfigurationRegistry(), _installLog, new CertificateManager(),
            commandLine, new AppDeployConfigurationRegistry(), new LogService(_dir));
        _bus.GetConfiguration();
        _bus.CheckForUpdateAsync((s, e) => { }).Wait();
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

    [Fact]
    public void UpdatesAndAsksTheShellToLaunchTheNewEntryPoint()
    {
        string launched = null;
        var done = new ManualResetEventSlim();
        _events.GetEvent<LaunchAppEvent>().Subscribe(entryPoint => { launched = entryPoint; done.Set(); });

        var vm = new UpdateProgressViewModel(_bus, _events, null, _installLog);
        Assert.True(done.Wait(TimeSpan.FromSeconds(60)));

        Assert.Equal(Path.Combine(_dir, "install", "Applications", "SampleApp", "2.0.0.0", "SampleApp.sh"), launched);
        Assert.Equal("Install Complete", vm.Status);
        Assert.Equal("Installing Update", vm.Title);
        Assert.True(vm.HideViewLog);
        Assert.False(vm.ViewLogCommand.CanExecute(null));
    }

    [Fact]
    public void AFailedDownloadRollsBackAndOffersTheLog()
    {
        File.AppendAllText(Path.Combine(_dir, "server", "SampleApp", "package", "readme.txt"), "tampered");
        bool launched = false;
        _events.GetEvent<LaunchAppEvent>().Subscribe(e => launched = true);
        var done = new ManualResetEventSlim();

        var vm = new UpdateProgressViewModel(_bus, _events, null, _installLog);
        vm.PropertyChanged += (s, e) => { if (e.PropertyName == "HideViewLog") done.Set(); };
        Assert.True(done.Wait(TimeSpan.FromSeconds(60)));

        Assert.Equal("Update Failed", vm.Title);
        Assert.Equal("An Error Occured 2.0.0.0.", vm.Status);
        Assert.True(vm.ViewLogCommand.CanExecute(null));
        Assert.False(launched);
        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(_dir, "install", "Applications", "SampleApp")));
        Assert.Contains("Invalid digest for file [readme.txt].", File.ReadAllText(Path.Combine(_dir, "SampleApp.txt")));
    }
}
