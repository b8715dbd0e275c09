using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Sage.Zenvato.DorveNix;
using Xunit;

public class DorveNixTests
{
    [System.Runtime.InteropServices.DllImport("libc")]
    private static extern int symlink(string target, string linkPath);

    // The product INI that the host names (beside the native stand-in) gives the data and program folders.
    private static string Product()
    {
        string dir = Path.Combine(Path.GetTempPath(), "z092_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Sage.Zenvato.Common.FlavorManager.GetIniFileName(),
            "[Lib]\nDATAPATH=" + dir + "/\n[Install]\nProgramPath=" + dir + "\nSerialNo=SN-092\n");
        return dir;
    }

    private static Process Run(string dir, string args)
    {
        var psi = new ProcessStartInfo("mono", Path.Combine(AppContext.BaseDirectory, "Sage.Zenvato.DorveNix.exe") + " " + args)
            { UseShellExecute = false, WorkingDirectory = dir };
        var p = Process.Start(psi);
        if (!p.WaitForExit(60000))
            p.Kill();
        p.WaitForExit();
        return p;
    }

    [Fact]
    public void StartedWithoutArgumentsOpensTheActivationForm()
    {
        Product();
        int result = -1;
        var main = typeof(ActivationManager).Assembly.GetType("Sage.Zenvato.DorveNix.PeachRegApp").GetMethod("Main");
        var thread = new Thread(() => result = (int)main.Invoke(null, new object[] { new string[0] }));
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();

        Form form = null;
        for (int i = 0; i < 200 && form == null; i++)
        {
            Thread.Sleep(100);
            form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is Activation);
        }
        Assert.NotNull(form);
        Assert.EndsWith("Remote Activation", (string)form.Invoke((Func<string>)(() => form.Text)));
        form.Invoke((Action)form.Close);
        Assert.True(thread.Join(10000));
        Assert.Equal(0, result);
    }

    [Fact]
    public void IncompleteLinesAndAKeyNeverIssuedAreRefused()
    {
        string dir = Product();
        Assert.Equal((int)DorveNixAppResult.ErrorMissingCommandLineArguments, Run(dir, "DATAPATH=Data PRODUCT=pcw VERSION=2026 SERIALNUMBER=ab-092 ISLOCALDATAPATH=true").ExitCode);
        Assert.Equal((int)DorveNixAppResult.ErrorInvalidCommandLineArguments, Run(dir, "PRODUCT=pcw /x").ExitCode);
        Assert.Equal((int)DorveNixAppResult.ErrorMissingCommandLineArguments, Run(dir, "APPLYPVKEY SERIALNUMBER=ab-092").ExitCode);
        // No licensing answer put an engine key for this installation in the data folder.
        Assert.Equal((int)DorveNixAppResult.ErrorApplicationFailure, Run(dir, "APPLYPVKEY DB_SERVER=localhost SERIALNUMBER=ab-092").ExitCode);
        Assert.Empty(Directory.GetFiles(dir, "*ClientInfo.xml"));
    }

    [Fact]
    public void RemoteActivationOfAPendingInstallationIsRefusedWithoutTheLicensingService()
    {
        string dir = Product();
        // The installer's pending entry for this machine and the ini's serial number; the program's
        // config points the licensing service at this machine, where nothing answers.
        File.WriteAllText(Path.Combine(dir, "ClientInfo.xml"),
            "<ClientInformation><PendingActivation ComputerName=\"" + Environment.MachineName + "\" SerialNumber=\"SN-092\">" +
            "<SoftwareID>Sage.US.SBS.Zenvato.Zenvato</SoftwareID><Product>PCW</Product><Version>2026</Version>" +
            "<HardwareSignature>H.1</HardwareSignature><IsLocalDataPath>True</IsLocalDataPath></PendingActivation></ClientInformation>");
        // The data folder is DATAPATH + "\\" here too: the file is given both names (see above).
        symlink("ClientInfo.xml", dir + "/\\ClientInfo.xml");
        File.WriteAllText(Path.Combine(dir, "Welvivio.exe.config"),
            "<configuration><appSettings><add key=\"LicenseServiceURL\" value=\"http://127.0.0.1:9/lic/services/LicenceService\"/></appSettings></configuration>");

        Assert.Equal(255, Run(dir, "REMOTEPROCESSEXEC").ExitCode);
        Assert.Contains("the licensing service refused the activation", File.ReadAllText(dir + "/\\DirectActivation.log"));
        Assert.Contains("SN-092", File.ReadAllText(Path.Combine(dir, "ClientInfo.xml")));
    }

    private static string Keys(params int[] states)
    {
        return "<pervasive><product><name>Actian Zen v15 Workgroup</name><licenses>" +
            string.Concat(states.Select(s => "<license><productKey>K" + s + "</productKey><oemId>6299</oemId><state>" + s + "</state><type>1</type></license>")) +
            "</licenses></product></pervasive>";
    }

    [Fact]
    public void TheKeyStateIsActiveWithAnyActiveKeyElseTheStateMostKeysHold()
    {
        var manager = new ActivationManager();
        Assert.Equal(PervasiveActivationKeyState.Inactive, manager.ValidateDBKeyState(Keys(3)));
        Assert.Equal(PervasiveActivationKeyState.Active, manager.ValidateDBKeyState(Keys(1, 2, 0)));
        Assert.Equal(PervasiveActivationKeyState.Expired, manager.ValidateDBKeyState(Keys(1, 1, 2)));
        Assert.Equal(PervasiveActivationKeyState.Error, manager.ValidateDBKeyState(Keys(1, 2)));
        Assert.Equal(PervasiveActivationKeyState.Error, manager.ValidateDBKeyState("<pervasive"));
        Assert.Equal("Expired", manager.ConvertXmlNodeListToDataTableGUI(manager.LocalLicenseList).Rows[0]["State"]);
    }
}
