namespace SHDocVw
{
    using System.Web;
    using System.Security.Principal;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using System.Web.UI;
    using System.Security;
    using Microsoft.Win32;
    using System.Runtime.InteropServices.ComTypes;

    // Summary:
    // Represents the interface type that receives events for the System.Windows.Forms.WebBrowser
    // control.
    // ComImport dropped: the embedded-interop copy carried no Guid, and an event interface is not a COM
    // type of its own (the connection point is DWebBrowserEvents2's, below).
    [ComEventInterface(typeof(DWebBrowserEvents2), typeof(DWebBrowserEvents2))]
    [TypeIdentifier("eab22ac0-30c1-11cf-a7eb-0000c05bae0b", "SHDocVw.DWebBrowserEvents2_Event")]
    public interface DWebBrowserEvents2_Event {
        // Summary:
        // Occurs before navigation to a hyperlink begins.
        event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
    }
}
