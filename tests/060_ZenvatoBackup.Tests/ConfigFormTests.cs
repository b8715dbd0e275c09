using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Xunit;
using ZenvatoBackup;

namespace Backup
{
    // The configuration form as -Edit and -StartWith open it (under Xvfb): what it shows, and the
    // configuration it saves. Message boxes that come up are answered No or closed.
    [Collection("BackupCompany")]
    public class ConfigFormTests
    {
        private readonly BackupCompany m_company;

        public ConfigFormTests(BackupCompany company)
        {
            m_company = company;
        }

        // Runs show (which opens the form modally) and calls onShown once the form is up.
        private static List<string> WhileFormIsShown(Action show, Action<AutomaticBackupConfigForm> onShown)
        {
            var messages = new List<string>();
            bool done = false;
            Exception failure = null;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                List<Form> others = Application.OpenForms.Cast<Form>().Where(f => !(f is AutomaticBackupConfigForm)).ToList();
                foreach (Form other in others)
                {
                    messages.Add(other.Text + ": " + string.Join(" ", other.Controls.Cast<Control>().Select(c => c.Text)));
                    // A question about unsaved changes is answered No (discard); anything else closed.
                    Button no = other.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "No");
                    if (no != null)
                        no.PerformClick();
                    else
                        other.Close();
                }
                var form = Application.OpenForms.OfType<AutomaticBackupConfigForm>().FirstOrDefault();
                if (others.Count == 0 && form != null && form.Visible && !done)
                {
                    done = true;
                    try
                    {
                        onShown(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    // Closed after this tick, so that the next ticks can answer what closing asks.
                    form.BeginInvoke(new Action(form.Close));
                }
            };
            timer.Start();
            show();
            timer.Stop();
            if (failure != null)
                throw new Exception(string.Join("; ", messages), failure);
            return messages;
        }

        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        // -Edit=<config>: the form shows the configuration, and Save writes the changes to its file.
        [Fact]
        public void EditSavesTheConfiguration()
        {
            string config = m_company.Config("edit", Path.Combine(m_company.Root, "backups"), "Admin");
            string elsewhere = Path.Combine(m_company.Root, "weekly");
            Directory.CreateDirectory(elsewhere);

            WhileFormIsShown(() => new BackupController().EditConfig(config), form =>
            {
                Assert.Equal(m_company.CompanyPath, Find(form, "m_txtCompanyPath").Text);
                Find(form, "m_txtBackupPath").Text = elsewhere;
                ((CheckBox)Find(form, "m_ckbIncludeArchives")).Checked = true;
                // The toolbar's Save button.
                ((ToolStripButton)typeof(AutomaticBackupConfigForm).GetField("m_saveToolStripButton",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form)).PerformClick();
            });

            BackupConfig saved = new BackupConfig(config);
            Assert.Equal(elsewhere + Path.DirectorySeparatorChar, saved.BackupPath);
            Assert.True(saved.IncludeArchives);
            Assert.Equal("Admin", saved.UserId);
        }

        // -StartWith=<encoded partial config>, as the program's backup menu (018's AutomaticBackupHelper)
        // sends it: the form opens filled in with the company path and user id.
        [Fact]
        public void StartWithFillsTheFormIn()
        {
            string partial = "<?xml version=\"1.0\"?><AutomaticBackup><Company><CompanyPath>" + m_company.CompanyPath +
                "</CompanyPath><UserId>Admin</UserId></Company></AutomaticBackup>";
            string companyPath = null, userId = null;

            List<string> messages = WhileFormIsShown(() => new BackupController().StartWithPartial(HttpUtility.HtmlEncode(partial)), form =>
            {
                companyPath = Find(form, "m_txtCompanyPath").Text;
                userId = Find(form, "m_txtUserName").Text;
            });

            Assert.True(companyPath != null, string.Join("; ", messages));
            Assert.Equal(m_company.CompanyPath, companyPath);
            Assert.Equal("Admin", userId);
        }
    }
}
