using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PRForms;
using PRFormsUI;
using Xunit;

namespace PRFormsUI.Tests
{
    public class TaxServiceErrorTests
    {
        // Shows the dialog modally and, once it is up, runs the given clicks; returns how it closed.
        static DialogResult Run(TaxServiceError dialog, Action<TaxServiceError> whenShown)
        {
            dialog.Shown += (s, e) => dialog.BeginInvoke(new Action(() => whenShown(dialog)));
            return dialog.ShowDialog();
        }

        static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, false).Single();

        static void ClickLink(TaxServiceError dialog)
        {
            var label = Control<LinkLabel>(dialog, "linkLabel");
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links.Count > 0 ? label.Links[0] : new LinkLabel.Link()) });
        }

        [Fact]
        public void TooManyEinErrorLinksHereToThePurchasePageAndHelpAndClosesWithCancel()
        {
            var host = new CPAWPayrollDataInterface();
            string text = null, linked = null;

            var result = Run(new TaxServiceError(host, "toomanyeinrequest"), d =>
            {
                var label = Control<LinkLabel>(d, "linkLabel");
                text = label.Text;
                linked = text.Substring(label.Links[0].Start, label.Links[0].Length);
                Control<Button>(d, "buttonLearnMore").PerformClick();
                Control<Button>(d, "buttonHelp").PerformClick();
                ClickLink(d);
            });

            Assert.StartsWith("A separate e-File subscription is required", text);
            Assert.Equal("here", linked);
            Assert.Equal(new[] { "OpenFullPRSolutions", "Help 17540", "OpenFullPRSolutions" }, host.Requests);
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void OtherErrorsKeepThePlainLabelAndOkClosesWithOk()
        {
            var host = new CPAWPayrollDataInterface();
            string text = null;

            var result = Run(new TaxServiceError(host, "OtherError"), d =>
            {
                text = Control<LinkLabel>(d, "linkLabel").Text;
                Control<Button>(d, "buttonOK").PerformClick();
            });

            Assert.Equal("", text);
            Assert.Empty(host.Requests);
            Assert.Equal(DialogResult.OK, result);
        }
    }
}
