using System;
using System.Configuration;
using System.IO;
using System.Linq;
using ApplicationDeploymentService;
using Xunit;
using ZenroFen;

public class ZenroFenTests : IDisposable
{
    readonly string _dir = Path.Combine(Path.GetTempPath(), "zenrofen-" + Guid.NewGuid().ToString("N"));
    readonly string _sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appdeploy-sample");
    readonly DeploymentServer _server;
    readonly CommandLineService _commandLine;
    readonly ZenroFen.ZenroFen _client;

    public ZenroFenTests()
    {
        Directory.CreateDirectory(_dir);
        _server = new DeploymentServer(Path.Combine(_sample, "server"), ConfigurationManager.AppSettings["AppDeployServiceUrl"]);
        _server.Start();
        _commandLine = new CommandLineService(new[] { "AppDeploy.exe", Path.Combine(_sample, "client", "SampleApp.deployment") });
        _commandLine.Initialize();
        _client = new ZenroFen.ZenroFen(new InstallLogService(_dir, _commandLine));
    }

    public void Dispose()
    {
        _server.Dispose();
        Directory.Delete(_dir, true);
    }

    [Theory]
    [InlineData("1.0.0.0", true, false)]
    [InlineData("0.9.0.0", true, true)]
    [InlineData("2.0.0.0", false, false)]
    public void ChecksForAnUpdate(string installed, bool available, bool required)
    {
        var manifest = _client.GetDeploymentManifest("SampleApp", installed);

        Assert.Equal("2.0.0.0", manifest.Version);
        Assert.Equal(available, manifest.UpdateAvailable);
        Assert.Equal(required, manifest.UpdateRequired);
        Assert.Equal("SampleApp.sh", manifest.EntryPoint);
        Assert.Equal("Version 2.0.0.0\r\nA sample release.", manifest.ReleaseNotes);
    }

    [Fact]
    public void ChecksForAnUpdateWhoseReleaseHasNoNotes()
    {
        string app = Path.Combine(_sample, "server", "NoNotesApp");
        Directory.CreateDirectory(app);
        try
        {
            string offer = File.ReadAllText(Path.Combine(_sample, "server", "SampleApp", "deployment.json"));
            File.WriteAllText(Path.Combine(app, "deployment.json"), System.Text.RegularExpressions.Regex.Replace(offer, "\"ReleaseNotes\":\"[^\"]*\",", ""));

            var manifest = _client.GetDeploymentManifest("NoNotesApp", "1.0.0.0");

            Assert.NotNull(manifest);
            Assert.True(manifest.UpdateAvailable);
            Assert.Null(manifest.ReleaseNotes);
        }
        finally
        {
            Directory.Delete(app, true);
        }
    }

    [Fact]
    public void DownloadsPackageFilesAndVerifiesTheirSignedDigests()
    {
        var cert = new CertificateManager();
        cert.Open(_commandLine.CertificatePath);

        var files = _client.GetApplicationManifest("SampleApp").Files;
        Assert.Equal(new[] { "SampleApp.config", "SampleApp.sh", "readme.txt" }, files.Select(f => f.Name).ToArray());
        foreach (var f in files)
        {
            byte[] data = _client.GetFile("SampleApp", f.Id);
            Assert.Equal(f.Size, data.Length);
            Assert.Equal("", f.DestinationPath);
            Assert.True(cert.IsValidDigest(data, f.Digest), f.Name);
            data[0] ^= 1;
            Assert.False(cert.IsValidDigest(data, f.Digest), f.Name);
        }
    }

    [Fact]
    public void AFailedRequestGivesNullAndIsLogged()
    {
        Assert.Null(_client.GetDeploymentManifest("NoSuchApp", "1.0.0.0"));
        Assert.Null(_client.GetFile("SampleApp", Guid.NewGuid().ToString()));

        string log = File.ReadAllText(Path.Combine(_dir, "SampleApp.txt"));
        Assert.Contains("Applications/NoSuchApp/AvailableUpdate", log);
        Assert.Contains("Http Status Code NotFound", log);
    }

    [Fact]
    public void ParsesTheUpdaterCommandLine()
    {
        Assert.Equal("SampleApp", _commandLine.ApplicationId);
        Assert.Equal(Path.Combine(_sample, "client", "SampleApp.cer"), _commandLine.CertificatePath);

        var register = new CommandLineService(new[] { "AppDeploy.exe", "-REGISTER", "OtherApp" });
        register.Initialize();
        Assert.True(register.Register);
        Assert.Equal("OtherApp", register.ApplicationId);

        string noCert = Path.Combine(_dir, "x.deployment");
        File.WriteAllText(noCert, "NoCertApp");
        foreach (var args in new[] { new[] { "AppDeploy.exe" }, new[] { "AppDeploy.exe", "-unregister", "A" }, new[] { "AppDeploy.exe", noCert } })
            Assert.Throws<Exception>(() => new CommandLineService(args).Initialize());
    }
}
