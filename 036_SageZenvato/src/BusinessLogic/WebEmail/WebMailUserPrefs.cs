/*
 * Stores one web mail account per user as a JSON string user preference in the WebMail category,
 * keyed by the current user's name. SaveEmailAccount calls ClearPassword before serializing;
 * GetUserEmailAccount reads the entry back only when IsUserConfigured finds it, and
 * DeleteEmailAccount removes it.
 */
using System;
using Sage.Collaboration.Common;

namespace Sage.Zenvato.BusinessLogic.WebEmail
{
    public class WebMailUserPrefs
    {
        public const string CATAGORY_WEB_MAIL = "WebMail";
        public const string SETTINGS_WEB_MAIL_ACCOUNT = "WebMailAccount";

        private string CurrentUser;
        private JsonDataContractSerializer Serializer;

        public WebMailUserPrefs()
        {
            // Initialize the user
            CurrentUser = CompanyContext.Instance.CurrentUser.Name;
            Serializer = new JsonDataContractSerializer();

            // The fallback applies only after the name has been read, so every user whose name is
            // null or empty shares the single "default_user" entry.
            if (String.IsNullOrEmpty(CurrentUser))
            {
                CurrentUser = "default_user";
            }
        }

        public void SaveEmailAccount(EmailAccount emailAccount)
        {
            // ClearPassword runs on the caller's own instance before serialization, so any change
            // it makes is still visible to the caller after saving.
            emailAccount.ClearPassword();
            string serializeResult = Serializer.Serialize(emailAccount);
            var prefs = new StringUserPreference(CATAGORY_WEB_MAIL, CurrentUser, SETTINGS_WEB_MAIL_ACCOUNT); ;
            prefs.UserPreferenceValue = serializeResult;
            prefs.Save();           
        }

        public void DeleteEmailAccount()
        {
            StringUserPreference.DeleteUserPreference(CATAGORY_WEB_MAIL, CurrentUser, SETTINGS_WEB_MAIL_ACCOUNT);
        }

        public EmailAccount GetUserEmailAccount()
        {
            if (IsUserConfigured())
            {
                var prefs = new StringUserPreference(CATAGORY_WEB_MAIL, CurrentUser, SETTINGS_WEB_MAIL_ACCOUNT);
                // The as cast returns null instead of throwing when the deserialized object is not
                // an EmailAccount.
                return Serializer.Deserialize(prefs.UserPreferenceValue, typeof(EmailAccount)) as EmailAccount;
            }
            else
            {
                return null;
            }
        }

        public bool IsUserConfigured()
        {
            if (StringUserPreference.DoesUserPreferenceExist(CATAGORY_WEB_MAIL, CurrentUser, SETTINGS_WEB_MAIL_ACCOUNT))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
