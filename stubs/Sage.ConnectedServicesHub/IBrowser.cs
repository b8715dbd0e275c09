// Stands in for the connected-services hub control library (Sage.ConnectedServicesHub.Control.WinForm):
// here only the browser interface that 018's ZenvatoWebViewBrowser declares it implements.
namespace Sage.ConnectedServicesHub.Control.WinForm
{
    /// <summary>The browser the hub shows its pages in.</summary>
    public interface IBrowser
    {
    }
}
