using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Xunit;

public class WaitAndMessageTests
{
    // The close-files wait answers OK once the files are closed, extending its time while told to.
    [Fact]
    public void CloseFilesWaitEndsWhenTheFilesAreClosed()
    {
        int tests = 0, extensions = 0;
        using (var wait = new CloseDatabaseFilesWait { DelaySeconds = 1, MaximumDelaySeconds = 10, HighProgressValue = 30 })
        {
            wait.TestDatabaseFilesClosed += (s, e) => e.DatabaseFilesClosed = ++tests >= 3;
            wait.ProgressCompleted += (s, e) => { extensions++; e.IncreaseDelaySeconds = 1; e.Cancel = false; };
            Assert.Equal(DialogResult.OK, wait.ShowDialog());
        }
        Assert.Equal(3, tests);
        Assert.Equal(1, extensions);
    }

    // Without an extension, the wait gives up when its time is over and the files are still open.
    [Fact]
    public void HiddenWaitGivesUpWhenTheTimeRunsOut()
    {
        using (var wait = new CloseDatabaseFilesWait { DelaySeconds = 1, MaximumDelaySeconds = 30 })
        {
            int completed = 0;
            wait.TestDatabaseFilesClosed += (s, e) => e.DatabaseFilesClosed = false;
            wait.ProgressCompleted += (s, e) => completed++;
            var watch = Stopwatch.StartNew();
            Assert.False(wait.PerformHiddenDelay());
            Assert.Equal(1, completed);
            Assert.InRange(watch.Elapsed.TotalSeconds, 0.9, 5);
        }
    }

    // The box with a link: the text around the link, the link's address, the buttons asked for.
    [Fact]
    public void MessageBoxWithLinkShowsItsLinkAndAnswersWithTheButtonPressed()
    {
        using (var box = new ZenvatoMessageBoxWithLink())
        {
            box.Shown += (s, e) => box.BeginInvoke((Action)(() =>
            {
                var text = box.Controls.OfType<LinkLabel>().Single();
                Assert.Equal("Cannot change. Learn how\n", text.Text);
                Assert.Equal("https://example.invalid/help", text.Links[0].LinkData);
                Assert.Equal(15, text.Links[0].Start);
                box.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.No).PerformClick();
            }));
            var result = box.Show(null, "Caption", "Cannot change. ", "Learn how", "\n", "https://example.invalid/help",
                                  MessageBoxIcon.Warning, MessageBoxButtons.YesNo);
            Assert.Equal(DialogResult.No, result);
            Assert.Equal("Caption", box.Text);
        }
    }
}
