using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.Import.QuickBooks.UI;
using Sage.Zenvato.UI.Controls;
using Xunit;

namespace ImportQuickBooks
{
    [Collection("ConversionCompany")]
    public class WizardTests
    {
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T found) return found;
                T inner = Find<T>(c);
                if (inner != null) return inner;
            }
            return null;
        }

        // The conversion wizard opens on its welcome page and Next walks it on to the next page
        // (run under Xvfb).
        [Fact]
        public void WizardWalksOnFromTheWelcomePage()
        {
            using (var wizard = new ConversionWizard())
            {
                wizard.Show();
                Application.DoEvents();
                Wizard steps = Find<Wizard>(wizard);
                WizardPage welcome = steps.CurrentPage;
                new[] { steps.Button1, steps.Button2, steps.Button3, steps.Button4 }.First(b => b.Visible && b.Text.Contains("Next")).PerformClick();
                Application.DoEvents();
                Assert.NotSame(welcome, steps.CurrentPage);
            }
        }
    }
}
