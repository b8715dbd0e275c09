using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Sage.Zenvato.BI;
using Sage.Zenvato.Common;
using Xunit;

/// <summary>The BI tools launcher's gate: the add-on's trial and registration (run under Xvfb).</summary>
public class LauncherTests : IDisposable
{
    // The spreadsheet program the add-on runs in, as its installer registers it (a stand-in for the
    // installed program: the launcher only reads these keys).
    private const string ExcelClsid = "{00024500-0000-0000-C000-000000000046}";

    public LauncherTests()
    {
        Registry.ClassesRoot.CreateSubKey(@"Excel.Application\CurVer").SetValue("", "Excel.Application.12");
        Registry.ClassesRoot.CreateSubKey(@"Excel.Application.12\CLSID").SetValue("", ExcelClsid);
        Registry.ClassesRoot.CreateSubKey(@"CLSID\" + ExcelClsid + @"\LocalServer32").SetValue("", "excel.exe");
    }

    public void Dispose()
    {
        Registry.ClassesRoot.DeleteSubKeyTree("Excel.Application", false);
        Registry.ClassesRoot.DeleteSubKeyTree("Excel.Application.12", false);
        Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + ExcelClsid, false);
    }

    // The add-on's trial began 70 days ago (60 are allowed) and no activation code is registered:
    // starting the report manager offers the registration dialog, and when the user closes it the
    // launch is refused.
    [Fact]
    public void ReportManagerIsRefusedWhenTheTrialHasExpired()
    {
        using (var file = new RegistrationFile(true))
        {
            var licence = new RegistrationData(FlavorManager.GetProductID());
            licence.FirstUse = DateTime.Today.AddDays(-70);
            licence.LastUse = DateTime.Today.AddDays(-1);
            file.Update(licence);
            file.Save();
        }
        Assert.True(new RegistrationManager().IsExpiredTrial);

        var shown = new List<string>();
        using (var closer = new Timer { Interval = 200 })
        {
            closer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!shown.Contains(form.GetType().Name))
                        shown.Add(form.GetType().Name);
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            closer.Start();
            Assert.False(RegistrationManager.CheckForNagAndRegistration(Launcher.ProcessTypes.ReportManager));
        }
        Assert.Equal(new[] { "RegistrationDialog" }, shown);
    }
}
