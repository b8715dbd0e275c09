using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.PriteBex.UI;
using Sage.Zenvato.UI;
using Xunit;

[Collection("TestCompany")]
public class HRLinkTests
{
    // The HR link's setup on a company without a payroll plan (the entitlement stand-in has none):
    // the controller refuses with the no-plan message and never opens the setup wizard.
    [Fact(Skip = "waits on three edits outside 055 (see the s93 report): 067's Sage.Zenvato.Common.dll.config maps " +
                 "Basics.dll's IsSampleCompany to the NativeHost stand-in (basics_s93.c, added to its gcc line), and 067's " +
                 "Strings.resx holds the PriteBex.NoPayrollPlan texts (without them the no-plan message fails to format)")]
    public void SetupRefusesWithoutAPayrollPlan()
    {
        var seen = new List<string>();
        RunOnUiThread(() => PriteBexController.ShowSageHRUI(PriteBexController.PriteBexWindowID.SetupWizard), seen);
        Assert.Equal(new[] { typeof(ZenvatoMessageBoxWithLink).Name }, seen);
    }

    // Runs the call on an STA thread with a message loop; every window it opens is noted by its
    // type name and closed.
    private static void RunOnUiThread(Action action, List<string> seen)
    {
        Exception error = null;
        var thread = new Thread(() =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    seen.Add(f.GetType().Name);
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            catch (Exception e) { error = e; }
            timer.Stop();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(60000), "the HR link hung");
        if (error != null) throw new Exception("on the UI thread", error);
    }
}
