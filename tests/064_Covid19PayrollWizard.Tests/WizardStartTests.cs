using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The wizard's start (Covid19PayrollWizard.exe, under Xvfb): the wizard form over the product adapter. Its first
// page's HTMLLabel is an Internet Explorer WebBrowser, which Mono's WebBrowser can't build (it makes the window
// at once and takes the label's text, still null, as its title), so the form's load ends there.
public class WizardStartTests
{
    [Fact]
    public void TheWizardStartsOverTheAdapterAndStopsAtTheFirstPagesBrowserLabel()
    {
        var start = new ProcessStartInfo("mono", "Covid19PayrollWizard.exe")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false,
            RedirectStandardOutput = true, RedirectStandardError = true
        };
        using (Process p = Process.Start(start))
        {
            string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            Assert.True(p.WaitForExit(60000));
            Assert.Contains("Covid19PayrollWizardForm_Load", output);
            Assert.Contains("WelcomePage..ctor", output);
            Assert.Contains("HTMLLabel..ctor", output);
        }
    }
}
