// Stands in for the connected services hub's WinForms library (Sage.ConnectedServicesHub.Control.WinForm):
// only its browser contract, IBrowser, which 018's ZenvatoWebViewBrowser implements so the hub's pages can
// be shown in the program's web view. No built code calls the hub through it, so it names no members.
namespace Sage.ConnectedServicesHub.Control.WinForm
{
    /// <summary>The browser the hub's pages are shown in.</summary>
    public interface IBrowser
    {
    }
}
