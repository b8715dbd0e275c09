using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AutoUpdateServer;
using Microsoft.Win32;
using Sage.Ssdp.Security.Client;
using Sage.Zenvato.Common;
using Sage.Zenvato.OnlineUpdate;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.UI;
using Xunit;

/// <summary>
/// The online update against the update service stand-in on 127.0.0.1 (the appSetting
/// SageAutoUpdateServiceURL). One installation for the run: the product INI names the data folder, and
/// the online update folder is the registry's Online Update path.
/// </summary>
public class OnlineUpdateTests
{
    const string Prefix = "http://127.0.0.1:18027/au/services/UpdateService/";
    static readonly string Root = Path.Combine(Path.GetTempPath(), "zv027-" + Guid.NewGuid().ToString("N"));
    static string DataPath { get { return Path.Combine(Root, "data"); } }

    public OnlineUpdateTests()
    {
        if (Directory.Exists(Root))
            return;
        Directory.CreateDirectory(DataPath);
        Directory.CreateDirectory(Path.Combine(Root, "downloads"));
        File.WriteAllText(Path.Combine(Root, "ZENVATO260.ini"), "[Lib]\r\nDATAPATH=" + DataPath + "\r\n");
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", Root);
        foreach (string proxy in new[] { "http_proxy", "https_proxy", "HTTP_PROXY", "HTTPS_PROXY" })
            Environment.SetEnvironmentVariable(proxy, null);
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(OnlineUpdateSettings.GetOnlineUpdateKey()))
            key.SetValue("Path", Path.Combine(Root, "downloads"));
        // The installed program, as its installer registers it.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Zenvato\Applications\Zenvato"))
            key.SetValue("Version", "2026.2.00");
    }

    /// <summary>A catalog folder for the service: the updates (with their descriptions) and a package per update holding its file.</summary>
    static string Catalog(params (SoftwareUpdate update, string payloadName, byte[] payload)[] updates)
    {
        string folder = Path.Combine(Root, "catalog-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "files"));
        foreach (var u in updates)
            using (ZipArchive package = ZipFile.Open(Path.Combine(folder, "files", u.update.FileName), ZipArchiveMode.Create))
            using (Stream entry = package.CreateEntry(u.payloadName).Open())
                entry.Write(u.payload, 0, u.payload.Length);
        using (var file = File.Create(Path.Combine(folder, "updates.json")))
            new DataContractJsonSerializer(typeof(SoftwareUpdate[])).WriteObject(file, updates.Select(u => u.update).ToArray());
        return folder;
    }

    static byte[] Zip(string name, string text)
    {
        using (var memory = new MemoryStream())
        {
            using (var zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                writer.Write(text);
            return memory.ToArray();
        }
    }

    static SoftwareUpdate MainProgramUpdate(string id, string version, string fileName, bool requiresPlan)
    {
        return new SoftwareUpdate
        {
            UpdateId = id, ProductId = "Sage.US.SBS.Zenvato.Zenvato", VersionId = version, FriendlyName = "Release " + version, FileName = fileName,
            Description = "<Update ID='Zenvato' InstallerType='ExternalInstaller' RequiresPlan='" + requiresPlan + "'><Importance>1</Importance>"
                + "<LongDescription>Service release " + version + "</LongDescription><DescriptionURL>http://127.0.0.1/notes</DescriptionURL><FileSize>2 MB</FileSize></Update>",
        };
    }

    /// <summary>The silent download the updater runs (its command line: download, customer, serial, build, flavor).</summary>
    static bool SilentDownload(string hasPlan)
    {
        var settings = new InstallAndDownloadSettings();
        Assert.True(settings.ParseCommandLineParameters(new[] { "DOWNLOAD", "CUSTOMERID=C1", "SERIALNUMBER=S1", "BUILDNUM=2026.2.00.0234", "FLAVOR=PCW", "HASPLAN=" + hasPlan }));
        return new DownloadManager(settings).DoSilentOnlineUpdateDownload();
    }

    // The silent download: the service lists one update of the main program, newer than the installed
    // one; it is downloaded, checked and kept in the online update folder for installing.
    [Fact]
    public void SilentDownloadFetchesTheOfferedUpdate()
    {
        string catalog = Catalog((MainProgramUpdate("SR-1", "2027.1.00", "Release99.zip", false), "Release99-setup.zip", Zip("setup.txt", "release 99")));
        using (var server = new UpdateServer(catalog, Prefix))
        {
            server.Start();
            Assert.True(SilentDownload("TRUE"));
            Assert.All(server.Checks, check => Assert.Equal(("Sage.US.SBS.Zenvato.Zenvato", "2026.2.00", "C1", "S1"),
                (check.ProductId, check.VersionId, check.ClientId, check.SerialNumber)));
        }
        string download = Path.Combine(Root, "downloads", "Release99.zip");
        using (ZipArchive zip = ZipFile.OpenRead(download))
            Assert.Equal("setup.txt", Assert.Single(zip.Entries).FullName);
        File.Delete(download);
    }

    // The updater's command line without a build number, or with one that has no dot, is read.
    [Fact]
    public void CommandLineWithoutADottedBuildNumberIsRead()
    {
        var settings = new InstallAndDownloadSettings();
        Assert.True(settings.ParseCommandLineParameters(new[] { "DOWNLOAD", "CUSTOMERID=C1", "SERIALNUMBER=S1", "FLAVOR=PCW" }));
        Assert.Equal("", settings.MajorBuildNumber);
        settings = new InstallAndDownloadSettings();
        Assert.True(settings.ParseCommandLineParameters(new[] { "DOWNLOAD", "CUSTOMERID=C1", "SERIALNUMBER=S1", "BUILDNUM=2026", "FLAVOR=PCW" }));
        Assert.Equal("2026", settings.MajorBuildNumber);
    }

    // The update's optional flags are xs:boolean, so a service may write them as 1 or 0: the update
    // is still read and downloaded. (It needs a plan, so the entry it leaves in the stored list is
    // the one that the plan test's update replaces.)
    [Fact]
    public void UpdateFlagsWrittenAsDigitsAreRead()
    {
        SoftwareUpdate update = MainProgramUpdate("SR-5", "2027.5.00", "Release96.zip", true);
        update.Description = update.Description.Replace("<FileSize>", "<ServerPatch>0</ServerPatch><RequiresAdminRights>1</RequiresAdminRights><FileSize>");
        using (var server = new UpdateServer(Catalog((update, "Release96-setup.zip", Zip("setup.txt", "release 96"))), Prefix))
        {
            server.Start();
            Assert.True(SilentDownload("TRUE"));
        }
        string download = Path.Combine(Root, "downloads", "Release96.zip");
        Assert.True(File.Exists(download));
        File.Delete(download);
    }

    // An update that needs a subscription plan is listed but not downloaded without one; an installer
    // that carries no vendor signature is refused after the download and not kept.
    [Fact]
    public void UpdatesThatNeedAPlanOrLackASignatureAreNotKept()
    {
        string catalog = Catalog((MainProgramUpdate("SR-2", "2027.2.00", "Release98.zip", true), "Release98.zip", Zip("setup.txt", "plan")));
        using (var server = new UpdateServer(catalog, Prefix))
        {
            server.Start();
            Assert.False(SilentDownload("FALSE"));
        }
        Assert.False(File.Exists(Path.Combine(Root, "downloads", "Release98.zip")));

        catalog = Catalog((MainProgramUpdate("SR-3", "2027.3.00", "Release97.zip", false), "Release97-setup.exe", Encoding.ASCII.GetBytes("MZ unsigned")));
        using (var server = new UpdateServer(catalog, Prefix))
        {
            server.Start();
            SilentDownload("TRUE");
        }
        Assert.False(File.Exists(Path.Combine(Root, "downloads", "Release97.zip")));
    }

    // With the update service unreachable the check fails and nothing is downloaded.
    [Fact]
    public void SilentDownloadEndsEmptyWhenTheServiceIsUnreachable()
    {
        Assert.False(SilentDownload("TRUE"));
        Assert.Empty(Directory.GetFiles(Path.Combine(Root, "downloads"), "*.zip"));
    }

    // The product is not activated (the host stand-in answers so): neither the start-up check nor the
    // menu's "check now" asks the service; the menu's check tells the user to register.
    [Fact]
    public void UpdateChecksAreRefusedWhileTheProductIsNotActivated()
    {
        string catalog = Catalog((MainProgramUpdate("SR-4", "2027.4.00", "Release274.zip", false), "setup.zip", Zip("setup.txt", "x")));
        int refusalsBefore = NotActivatedEntries();
        using (var server = new UpdateServer(catalog, Prefix))
        {
            server.Start();
            new CheckForOnlineUpdates(false).DoPassiveCheck();
            bool activeCheck = true;
            List<string> shown = OnUiThread(() => activeCheck = new ActiveOnlineUpdateCheck().DoActiveCheck(null));
            Assert.False(activeCheck);
            Assert.Single(shown);
            Assert.Empty(server.Checks);
        }
        Assert.Equal(refusalsBefore + 2, NotActivatedEntries());
    }

    /// <summary>How often the online update log (UTF-16) says the product is not activated.</summary>
    static int NotActivatedEntries()
    {
        string log = Path.Combine(Root, "downloads", "OnlineUpdate.log");
        return File.Exists(log) ? File.ReadAllText(log, Encoding.Unicode).Split(new[] { "Product has not been activated." }, StringSplitOptions.None).Length - 1 : 0;
    }

    // A download that completes: the progress dialog runs the handler's post-processing and does
    // not abort the finished worker.
    [Fact]
    public void FinishedDownloadIsPostProcessedNotAborted()
    {
        var download = new FinishedDownload();
        OnUiThread(() => new ProgressDownload { ThreadMethod = download }.Show());
        Assert.True(download.Done.WaitOne(60000));
        Assert.Equal((true, false), (download.PostProcessed, download.Aborted));
    }

    class FinishedDownload : IProgressBarThreadOnlineUpdate
    {
        public bool PostProcessed, Aborted;
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public event Sage.Zenvato.UI.Closed OnClosed;
        public event Sage.Zenvato.UI.ProgressBarIncrement OnProgressBarIncrement;
        public event Sage.Zenvato.UI.ProgressUpdateText OnUpdateText;
        public event Sage.Zenvato.UI.ProgressUpdateTitle OnUpdateTitle;
        public event Sage.Zenvato.UI.ProgressMaxChange OnMaxChange;
        public event ViewMessage OnViewMessage;
        public event OverallDownloadProgressUpdateNumberFile OnOverallDownloadProgressUpdateNumberFile;
        public event OverallDownloadProgressBarIncrementValue OnOverallDownloadProgressBarIncrementValue;
        public event CurrentFileDownloadProgressBarIncrementValue OnCurrentFileDownloadProgressBarIncrementValue;
        public event CurrentFileDownloadProgressUpdateSizeFile OnCurrentFileDownloadProgressUpdateSizeFile;
        public event CurrentFileDownloadProgressUpdateRemainder OnCurrentFileDownloadProgressUpdateRemainder;
        public void PreThreadProcessing() { }
        public void ThreadRun(object data) { try { OnClosed(); } finally { Done.Set(); } }
        public void PostThreadProcessing() { PostProcessed = true; }
        public void ThreadAborted() { Aborted = true; }
        public Sage.Zenvato.UI.CanTerminate GetCanTerminateEvent() { return () => true; }
        public Sage.Zenvato.UI.TerminateThread GetTerminateEvent() { return () => { }; }
    }

    static Control _ui;
    static readonly List<string> Dismissed = new List<string>();

    /// <summary>Runs window code on one UI thread with a message loop; the message boxes it shows are noted and closed.</summary>
    static List<string> OnUiThread(Action action)
    {
        if (_ui == null)
        {
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                _ui = new Control();
                _ui.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        Dismissed.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }
        Dismissed.Clear();
        Exception error = null;
        IAsyncResult done = _ui.BeginInvoke((MethodInvoker)(() =>
        {
            try { action(); }
            catch (Exception e) { error = e; }
        }));
        Assert.True(done.AsyncWaitHandle.WaitOne(60000), "the window code hung");
        if (error != null) throw new Exception("on the UI thread", error);
        return Dismissed.ToList();
    }
}
