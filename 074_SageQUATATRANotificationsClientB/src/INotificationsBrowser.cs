/*
 * Declares a single operation for running a script with parameters.
 */
namespace Sage.QUATATRA.Notifications.Client.BrowserComponent
{ 
    public interface INotificationsBrowser
    { 
        void ExecuteScript(string script, object[] scriptParams);
    }
}
