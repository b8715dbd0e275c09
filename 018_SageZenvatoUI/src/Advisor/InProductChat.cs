using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using System;
using System.Configuration;
using System.Windows.Forms;

using Log = Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// Class to handle launching the live chat support.
    /// </summary>
    public class InProductChat
    {
        /// <summary>
        /// The key for the app.config file to get the Sage 50 Chat URL.
        /// </summary>
        private const string PRIVOLIA_CHAT_URL_CLOUD_HOSTED_KEY = "ChatURLCloudHosted";

        /// <summary>
        /// The key for the app.config file to get the Sage 50 Chat URL.
        /// </summary>
        private const string PRIVOLIA_CHAT_URL_NON_CLOUD_HOSTED_KEY = "ChatURLNonCloudHosted";

        /// <summary>
        /// The log category used for chat errors.
        /// </summary>
        private const Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory ModuleName = (Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory)15;

        /// <summary>
        /// The current instance.
        /// </summary>
        private static InProductChat m_instance;

        /// <summary>
        /// Gets the InProductChat instance.
        /// </summary>
        public static InProductChat Instance
        {
            get
            {
                // The instance is created on first access and then reused by every later caller.
                if (m_instance == null)
                {
                    m_instance = new InProductChat();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// The URL for the Cloud Hosted Chat server. This is stored at installation.
        /// </summary>
        private string m_chatURLCloudHosted;

        /// <summary>
        /// The URL for the Non-Cloud Hosted Chat server. This is stored at installation.
        /// </summary>
        private string m_chatURLNonCloudHosted;

        /// <summary>
        /// Gets the chat URL for a Cloud Hosted customer.
        /// </summary>
        private string ChatURLCloudHosted
        {
            get
            {
                // A blank cached value makes every access re-read app.config. A missing or invalid
                // setting is tried again on each call instead of being kept as empty.
                if (string.IsNullOrWhiteSpace(m_chatURLCloudHosted))
                {
                    // GetURLFromAppSettings returns empty, never null, so a failed read leaves the
                    // field blank and the next access retries.
                    m_chatURLCloudHosted = GetURLFromAppSettings(PRIVOLIA_CHAT_URL_CLOUD_HOSTED_KEY);
                }

                return m_chatURLCloudHosted;
            }
            set
            {
                m_chatURLCloudHosted = value;
            }
        }

        /// <summary>
        /// Gets the chat URL for a Non-Cloud Hosted customer.
        /// </summary>
        private string ChatURLNonCloudHosted
        {
            get
            {
                if (string.IsNullOrWhiteSpace(m_chatURLNonCloudHosted))
                {
                    m_chatURLNonCloudHosted = GetURLFromAppSettings(PRIVOLIA_CHAT_URL_NON_CLOUD_HOSTED_KEY);
                }

                return m_chatURLNonCloudHosted;
            }
            set
            {
                m_chatURLNonCloudHosted = value;
            }
        }

        /// <summary>
        /// Launches the live chat support.
        /// </summary>
        /// <summary>The chat page for this installation (cloud-hosted or not); the chat window may set another.</summary>
        public string ChatURL
        {
            get { return GetChatURL(); }
            set
            {
                // The value goes into whichever field GetChatURL reads under the same flavor
                // check, so the next get returns it. Setting a blank value makes the next get fall
                // back to app.config.
                if (FlavorManager.FeatureEnabled("Cloud Hosted"))
                    ChatURLCloudHosted = value;
                else
                    ChatURLNonCloudHosted = value;
            }
        }

        public void LaunchLiveChat()
        {
            // Usage is tracked before the URL is checked, so a failed launch still counts.
            // TrackPep catches its own exceptions and cannot stop the launch.
            TrackPep();

            string chatUrl = GetChatURL();

            // Validate the URL.
            if (string.IsNullOrEmpty(chatUrl) || !WebUtility.IsValidURL(chatUrl))
            {
                // An empty or invalid URL shows the support dialog and never reaches the browser
                // launcher.
                ShowChatError(chatUrl);
                return;
            }

            // Now launch the browser at the last valid page.
            try
            {
                // Any exception from the launcher is reported to the user through the same dialog.
                WebUtility.LaunchURL(chatUrl);
            }
            catch (System.Exception e)
            {
                ShowChatError(e.Message);
            }
        }

        /// <summary>
        /// The first soft limit check to determine entitlement to use Live Chat. 
        /// This may save us a web call to OrgService. 
        /// </summary>
        /// <returns></returns>
        public bool IsEntitledToUse()
        {
            return CompanyContext.Instance.Services.Entitlement.LiveChatEntitled;
        }

        /// <summary>
        /// Will return if this Sage 50 user, gets expanded access to reduce Chart requests.
        /// </summary>
        /// <returns></returns>
        public bool HasExpandedAccess()
        {
            return CompanyContext.Instance.Services.Entitlement.LiveChatHasExpandedAccess;
        }

        /// <summary>
        /// Shows an error dialog when a chat connection cannot be made.
        /// </summary>
        private void ShowChatError(string logInfo)
        {
            string supportTollFreeNumber = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoTollFreeSupport);
            string errorMessage = ResourceManager.Instance.GetString("InProductChat.Message.GenericError");

            // The resource text is expected to hold a {0} placeholder, which is filled with the
            // toll-free support number from ContactIni.
            ZenvatoMessageBox.Show(
                null,
                0,
                string.Format(errorMessage, supportTollFreeNumber),
                ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"),
                MessageBoxExButtons.OK,
                MessageBoxIcon.Exclamation);

            ZenvatoErrorLog.Write(0, errorMessage);
        }

        /// <summary>
        /// Gets the chat url for cloud or non-cloud hosted customers.
        /// </summary>
        private string GetChatURL()
        {
            string url = string.Empty;
            // The flavor is checked on every call, so a change in the "Cloud Hosted" feature
            // switches to the other URL on the next call.
            if (FlavorManager.FeatureEnabled("Cloud Hosted"))
            {
                url = this.ChatURLCloudHosted;
            }
            else
            {
                url = this.ChatURLNonCloudHosted;
            }

            return url;
        }

        /// <summary>
        /// Retrieves the corresponding URL from the app.config file.
        /// </summary>
        /// <returns></returns>
        private string GetURLFromAppSettings(string key)
        {
            // The result is empty when the key is missing, when the value fails IsValidURL, or
            // when reading throws. Callers treat empty as "no URL".
            string baseChatUrl = string.Empty;

            try
            {
                string url = System.Configuration.ConfigurationManager.AppSettings.Get(key);
                if (WebUtility.IsValidURL(url))
                {
                    baseChatUrl = url;
                }
            }
            catch (Exception e)
            {
                Log.Instance.ErrorFormat(ModuleName, "InProductChat - GetURLFromAppSettings: Exception:\n{0}", new object[] { e.ToString() });
            }

            return baseChatUrl;
        }

        /// <summary>
        /// Collects customer action data via PEP, anonymously.
        /// </summary>
        private void TrackPep()
        {
            try
            {
                // This action name is the only thing sent to the advisor. It is sent for the main
                // window with a zero handle.
                string action = "Chat_Support";

                InProductAdvisor.SendHostWindowEventsToAdvisor(
                    InProductAdvisor.ZenvatoMainWindowId, System.IntPtr.Zero, action, null);
            }
            catch (Exception e)
            {
                Log.Instance.ErrorFormat(ModuleName, "InProductChat - TrackPep: Exception:\n{0}", new object[] { e.ToString() });
            }
        }
    }
}
