/*
 * Hides a browser hosted in a Windows Forms control behind navigation, a completion event and
 * asynchronous script calls that return strings.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Sage.QUATATRA.Notifications.Client.Common
{
    public interface IBrowser
    {
        void Initialize(Uri url);

        void NavigateTo(Uri url);

        Control BrowserControl { get; }

        void SetupJScriptObject(object responseCallback);

        event EventHandler<EventArgs> NavigationCompleted;

        Task<string> ExecuteScriptAsync(string script, object[] parameters);
    }
}
