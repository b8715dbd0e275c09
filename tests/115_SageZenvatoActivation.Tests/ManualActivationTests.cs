using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sage.Zenvato.Activation;
using Sage.Zenvato.UI.Controls;
using Xunit;

public class ManualActivationTests
{
    private static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    // Clicks a wizard button; a message box the click opens is answered OK and its text kept.
    private static void Click(Button button, List<string> messages)
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box != null)
            {
                messages.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)) + box.GetType()
                    .GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box));
                box.DialogResult = DialogResult.OK;
            }
        };
        timer.Start();
        button.PerformClick();
        Application.DoEvents();
        timer.Dispose();
    }

    // The offline activation wizard: the customer page refuses empty details, the way back to
    // the start page leads to the page that loads the vendor's activation file, and the file
    // (no entitlements signed for this machine) is refused: the wizard stays open, not activated.
    [Fact]
    public void WizardWalksItsPagesAndTheActivationFileIsRefused()
    {
        string dir = Path.Combine(Path.GetTempPath(), "z115_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", dir);
        File.WriteAllText(Sage.Zenvato.Common.FlavorManager.GetIniFileName(),
            "[Lib]\nDATAPATH=" + dir + "/\n[Install]\nProgramPath=" + dir + "/\n");
        string activationFile = Path.Combine(dir, "ActivationResponse.zip");
        string entitlements = Path.Combine(dir, "in", "Entitlements.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(entitlements));
        File.WriteAllText(entitlements, "<Entitlements SerialNumber=\"SERIAL-115\"/>");
        using (var zip = new Ionic.Zip.ZipFile())
        {
            zip.AddFile(entitlements, "");
            zip.Save(activationFile);
        }

        var messages = new List<string>();
        using (var wizardView = new ManualActivationWizard("SERIAL-115"))
        {
            wizardView.Show();
            Application.DoEvents();
            var wizard = (Wizard)Field(wizardView, "wizard1");
            Assert.Equal("StartPage", wizard.CurrentPage.Name);

            ((RadioButton)Field(wizardView, "_CreateAuthorizationFile")).Checked = true;
            Click(wizard.Button3, messages);
            Assert.Equal("CustomerInfo", wizard.CurrentPage.Name);
            Click(wizard.Button3, messages);
            Assert.Equal("CustomerInfo", wizard.CurrentPage.Name);
            Assert.Single(messages);

            Click(wizard.Button2, messages);
            Assert.Equal("StartPage", wizard.CurrentPage.Name);
            ((RadioButton)Field(wizardView, "_LoadActivationFile")).Checked = true;
            Click(wizard.Button3, messages);
            Assert.Equal("LoadActivationFile", wizard.CurrentPage.Name);
            Assert.False(wizard.Button3.Enabled);

            ((TextBox)Field(wizardView, "tb_ActivationFilePath")).Text = activationFile;
            wizard.Button3.Enabled = true;
            Click(wizard.Button3, messages);

            Assert.Equal(2, messages.Count);
            Assert.True(File.Exists(Path.Combine(dir, "Entitlements.xml")));
            Assert.False((bool)Field(wizardView, "ActivationReady"));
            Assert.True(wizardView.Visible);
            Assert.Equal("LoadActivationFile", wizard.CurrentPage.Name);
        }
    }
}
