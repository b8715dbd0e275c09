using System;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;
using Xunit;

public class WebViewTests
{
    // The job of the program's web view (the services and payment pages, 077's set-up screens): it starts
    // its WebView2 core, which can't start here (no WebView2 runtime, no native loader); the user is told
    // so, a label with that text becomes the browser's control, and whoever waits on the browser is told
    // it is ready.
    [Fact]
    public void WhenItsCoreCantStartTheWebViewShowsWhyInItsPlace()
    {
        string told = null;
        bool ready = false;
        var browser = new ZenvatoWebViewBrowser(System.IO.Path.GetTempPath(), false);
        browser.WebBrowserReady += (s, e) => ready = true;
        Ui.WhenOpened<Form>(box => { told = Ui.Said(box); box.Close(); box.Owner = null; });
        browser.InitializeAsync(new Uri("http://127.0.0.1/services")).Wait(10000);

        Assert.True(ready);
        Assert.IsType<Label>(browser.BrowserControl);
        Assert.Equal(told, browser.BrowserControl.Text);
    }
}
