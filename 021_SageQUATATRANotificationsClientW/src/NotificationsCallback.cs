/*
 * Object handed to the embedded browser so page scripts can call into the client. It returns
 * preferences and messages as JSON, changes read, deleted and checked flags on the client's shared
 * objects, and raises events for the hosting control. Each update method serializes and returns
 * the changed object only when its state actually changed, and returns null otherwise. Single
 * messages are looked up in Client.Instance.AllMessages, limited to the current preferences'
 * ClientId.
 */
using Newtonsoft.Json;
using Sage.QUATATRA.Notifications.Client.Common;
using Sage.QUATATRA.Notifications.Client.WebSockets;
using System;
using System.Diagnostics;
using System.Linq;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    /// <summary>
    /// This class will contain all callback functions exposed to the javascript
    /// </summary>
    public class NotificationsCallback : INotificationsCallback
    {
        const string PreferencesSelected = "Preference selected: {0}";

        public event EventHandler HideControl;

        public event EventHandler MessagesShown;
        public event EventHandler PreferencesShown;

        /// <summary>
        /// This is raised so the hosting control can pass it on as its own HideControl event.
        /// </summary>
        public void hideNotifications()
        {
            HideControl?.Invoke(this, EventArgs.Empty);
        }

        public void logMessage(string message)
        {
            Trace.WriteLine(message);
        }

        /// <summary>
        /// This method returns the client preferences as JSON
        /// </summary>
        public string GetPreferences()
        {
            // WrapPreferences returns null when the client has no preferences, so this method
            // returns null rather than the JSON text "null".
            ClientPreferences prefs = Preferences.WrapPreferences(Client.Instance.Preferences);
            if (prefs != null)
                return JsonConvert.SerializeObject(prefs);
            else
                return null;
        }

        public string SetPreference(int preferenceId, bool isChecked)
        {
            logMessage(string.Format("SetPreference({0}, {1})", preferenceId, isChecked));

            if (Client.Instance.Preferences != null)
            {
                // The search only matches a preference whose Checked differs from the requested
                // value. Asking for the state it already has returns null and changes nothing.
                var preferenceGroup = Client.Instance.Preferences.PreferencesGroups.FirstOrDefault(g => g.Preferences.Any(p => p.Id == preferenceId && p.Checked != isChecked));
                if (preferenceGroup != null)
                {
                    // This uses the same predicate as the group search, so First always finds a
                    // match inside the group found.
                    var preference = preferenceGroup.Preferences.First(p => p.Id == preferenceId && p.Checked != isChecked);
                    preference.Checked = isChecked;
                    return JsonConvert.SerializeObject(preference);
                }
            }

            return null;
        }

        public string MarkMessageAsRead(string messageId)
        {
            logMessage("MarkMessageAsRead(" + messageId + ")");
            Guid messageGuid;
            if (Guid.TryParse(messageId, out messageGuid))
            {
                // SingleOrDefault throws if two messages share the id and client id. An
                // unparseable id, an unknown id or an already-read message all give null.
                var message = Client.Instance.AllMessages.SingleOrDefault(m => m.MessageId == messageGuid && m.ClientId == Client.Instance.Preferences.ClientId);
                if (message != null && !message.MessageRead)
                {
                    message.MessageRead = true;
                    return JsonConvert.SerializeObject(message);
                }
            }

            return null;
        }

        public string DeleteMessage(string messageId)
        {
            logMessage("DeleteMessage(" + messageId + ")");
            Guid messageGuid;
            if (Guid.TryParse(messageId, out messageGuid))
            {
                var message = Client.Instance.AllMessages.SingleOrDefault(m => m.MessageId == messageGuid && m.ClientId == Client.Instance.Preferences.ClientId);
                // The message is flagged rather than removed, so it stays in AllMessages and
                // GetMessage can still return it.
                if (message != null && !message.MessageDeleted)
                {
                    message.MessageDeleted = true;
                    return JsonConvert.SerializeObject(message);
                }
            }

            return null;
        }
        
        public string GetMessages(bool onlyUnread)
        {
            logMessage(string.Format("GetMessages({0})", onlyUnread));
            // Each message is wrapped in NotificationClientMessage, so the page gets
            // locale-specific text and mapped icons instead of the stored form.
            return JsonConvert.SerializeObject(
                Client.Instance.GetFilteredMessages(onlyUnread)
                .ToList()
                .ConvertAll(p => new NotificationClientMessage(p)
                )
            );
        }
                
        public string GetMessage(string messageId)
        {
            logMessage("GetMessage(" + messageId + ")");
            Guid messageGuid;
            if (Guid.TryParse(messageId, out messageGuid))
            {
                var message = Client.Instance.AllMessages.SingleOrDefault(m => m.MessageId == messageGuid && m.ClientId == Client.Instance.Preferences.ClientId);
                // Unlike the update methods, this returns the message whatever its read or deleted
                // state.
                if(message != null)
                {
                    return JsonConvert.SerializeObject(new NotificationClientMessage(message));
                }
            }
            
            return null;
        }

        /// <summary>
        /// The hosting control uses this event to mark all messages as seen while it is visible.
        /// </summary>
        public void OnMessagesShown()
        {
            MessagesShown?.Invoke(this, EventArgs.Empty);
        }

        public void OnPreferencesShown()
        {
            PreferencesShown?.Invoke(this, EventArgs.Empty);
        }
    }
}
