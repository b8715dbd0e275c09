using System;
using System.IO;
using System.Windows.Forms;
using MelmeNex.Old.InProductGuide.Ui;
using MelmeNex.Old.Interfaces;
using Xunit;

namespace MelmeNex.Old.InProductGuide.Tests
{
    public class IpaWindowTests
    {
        static string Page(string name, string body)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, "<html><body>" + body + "</body></html>");
            return path;
        }

        [Fact]
        public void ThePanelTurnsFromItsButtonToTheMessageOfTheWindow()
        {
            var button = Page("lg_button.html", "Learning Guide");
            var message = Page("lg_invoices.html", "Enter the customer first");
            var border = Page("lg_border.html", "");

            var panel = (IpaWindow)IpaWindow.GetIpaWindow();
            int toMessage = 0;
            panel.ChangedToMessageEvent += src => toMessage++;
            panel.SetToShowAsButton(button, 40);
            panel.SetToShowAsMessage(message, 300, border, 20, border, 20, 0, 250, border, border);
            panel.Show();
            Application.DoEvents();
            panel.ShowWindowAsAButton();
            Assert.Equal(LearningGuideShowingAsState.Button, panel.IsShowingAs());
            Assert.Equal(40, panel.GetWidth());

            panel.ShowWindowAsAMessageAsync();
            Application.DoEvents();
            Assert.Equal(LearningGuideShowingAsState.Message, panel.IsShowingAs());
            Assert.Equal(1, toMessage);
            Assert.Equal(300, panel.Width);

            // Below the low-resolution threshold the message takes its narrow width.
            panel.SetToShowAsMessage(message, 300, border, 20, border, 20, 100000, 250, border, border);
            Assert.Equal(250, panel.GetWidth());
            panel.CloseWindow();
        }
    }
}
