/*
 * Lists the actions a notifications page can ask of its host: hiding, logging, reading and
 * changing preferences and messages, and reporting which view was shown.
 */
namespace Sage.QUATATRA.Notifications.Client.Common
{
    public interface INotificationsCallback
    {
        void hideNotifications();

        void logMessage(string message);

        string GetPreferences();

        string SetPreference(int preferenceId, bool isChecked);

        string MarkMessageAsRead(string messageId);

        string DeleteMessage(string messageId);

        string GetMessages(bool onlyUnread);

        string GetMessage(string messageId);

        void OnMessagesShown();

        void OnPreferencesShown();
    }
}
