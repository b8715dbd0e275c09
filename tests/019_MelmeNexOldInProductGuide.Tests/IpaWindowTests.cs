using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MelmeNex.Old.InProductGuide.Rules;
using MelmeNex.Old.InProductGuide.Ui;
using MelmeNex.Old.Interfaces;
using Sage.Zenvato.Advisor.Hook;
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

        class HostWindow : ITopLevelWindowIdentification
        {
            public string WindowIdentifier => "Invoices";
            public string WindowIdentifierSubtype => null;
            public string ClassName => "#32770";
            public IntPtr WindowHandle => IntPtr.Zero;
            public ITopLevelWindowIdentification TopWindowIdentification => this;
            public IHookProvider GetIHookProvider() => null;
            public void RequestChildWindowForRead(string c, string t, FieldReadRequestCallback cb) { }
            public void RequestChildWindowForTracking(string c, string t, FieldTrackingRequestCallback cb) { }
        }

        // The host's rules; saving the button setting is where the engine closes a panel.
        class HostRules : IIpaHostProductRules
        {
            public string Page;
            public Action Closing;
            public bool RuleExistsForInProductAdvisor(string id) => true;
            public void GetIpaStartupButtonImgPath(out string path, out int width) { path = Page; width = 40; }
            public void GetIpaStartupMessageImgPath(out string path, out int width, out string top, out int topHeight, out string bottom, out int bottomHeight,
                out int lowThreshold, out int lowWidth, out string lowTop, out string lowBottom)
            { path = top = bottom = lowTop = lowBottom = Page; width = 300; topHeight = bottomHeight = 20; lowThreshold = 0; lowWidth = 250; }
            public void GetMessagePathname(string id, IFieldWindowIdentification field, out string path, out int width, out string top, out int topHeight,
                out string bottom, out int bottomHeight, out int lowThreshold, out int lowWidth, out string lowTop, out string lowBottom)
            { path = top = bottom = lowTop = lowBottom = null; width = topHeight = bottomHeight = lowThreshold = lowWidth = 0; }
            public void InProductAdvisorCreated() { }
            public void InProductAdvisorClose() { }
            public void SetWindowStartsAsButtonSetting(string id, bool startAsButton) { Closing(); }
            public bool GetWindowStartsAsButtonSetting(string id) => true;
        }

        // Once the host window is destroyed, its panel is no longer handed out while it closes.
        [Fact]
        public void ADestroyedWindowsPanelIsNotHandedOutWhileItCloses()
        {
            var rules = new HostRules { Page = Page("lg_page.html", "Learning Guide") };
            var registration = new AdvisorRegistrationProvider();
            var engine = new IpaRulesEngine();
            engine.SetHostRules(rules, registration);
            var hook = new AdvisorHookProvider();
            var window = new HostWindow();
            List<string> fields = null;
            registration.OnNewWindow(window, hook, false, ref fields);
            Assert.NotNull(registration.LearningGuideAccess(window));

            object whileClosing = "not closed";
            rules.Closing = () => whileClosing = registration.LearningGuideAccess(window);
            hook.OnDestroyWindow(new DestroyWindowEventArgs { WindowIdentifier = "Invoices" });
            Assert.Null(whileClosing);
            Assert.Null(registration.LearningGuideAccess(window));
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
