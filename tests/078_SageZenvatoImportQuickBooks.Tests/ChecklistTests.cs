using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.Import.QuickBooks.UI;
using Xunit;

namespace ImportQuickBooks
{
    public class ChecklistTests
    {
        private static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T found && match(found)) return found;
                T inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }

        // The after-conversion checklist page prints its checklist; the user picks "Print to file" in
        // the print dialog and names the file (run under Xvfb).
        [Fact(Skip = "Mono prints through a CUPS printer (page size, graphics context) and this machine has none; the dialogs up to the file name are walked")]
        public void ChecklistPrintsToAFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "zv078-checklist-" + Guid.NewGuid().ToString("N") + ".ps");
            var page = new AfterConversionCheckListPageControl();
            page.ShowPayrollInformationMessages(true);
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    var toFile = Find<CheckBox>(f, c => c.Text.Contains("Print to"));
                    if (toFile != null && !toFile.Checked)
                    {
                        toFile.Checked = true;
                        Find<Button>(f, b => b.Text == "OK").PerformClick();
                    }
                    var name = Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    var save = Find<Button>(f, b => b.Text == "Save");
                    if (name != null && save != null)
                    {
                        name.Text = file;
                        save.PerformClick();
                    }
                }
            };
            timer.Start();
            page.DoPrintAfterConversionCheckList("Acme Landscaping", null);
            timer.Stop();

            Assert.True(new FileInfo(file).Length > 0);
        }
    }
}
