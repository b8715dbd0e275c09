/*
 * Defines the JSON model of client preferences sent to the page, plus static tables that map a
 * category to its icon, theme, caption code and tooltip code. WrapPreferences builds the model
 * from stored preferences. It takes only the first stored group, numbers that group's preferences
 * from 1 in order and fills each from the tables by category. It then wraps them in one group
 * titled with the caption for "send.about". NotificationClientMessage reads the same icon and
 * theme tables for message categories.
 */
using Newtonsoft.Json;
using Sage.QUATATRA.Notifications.Client.Model;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    /// <summary>
    /// This is the top-level object GetPreferences serializes, and the JSON names come from the
    /// attributes rather than the C# names.
    /// </summary>
    public class ClientPreferences
    {
        [JsonProperty(PropertyName = "clientId")]
        public string clientId { get; set; }

        [JsonProperty(PropertyName = "preferenceGroups")]
        public List <PreferenceGroup> PreferencesGroups { get; set; }

        public ClientPreferences(string clientId, List<PreferenceGroup> preferencesGroups)
        {
            this.clientId = clientId;
            this.PreferencesGroups = preferencesGroups;
        }
    }

    /// <summary>
    /// This is one titled group of preferences, and WrapPreferences always produces exactly one.
    /// </summary>
    public class PreferenceGroup
    {
        [JsonProperty(PropertyName = "preferenceGroupTitleCode")]
        public string PreferenceGroupTitleCode { get; set; }

        [JsonProperty(PropertyName = "preferenceGroupId")]
        public int PreferenceGroupId { get; set; }

        [JsonProperty(PropertyName = "preferences")]
        public List<Preference> Preferences { get; set; }

    } // preferenceGroup

    /// <summary>
    /// This is a flattened preference as the page sees it. PreferenceId is a position number
    /// assigned by WrapPreferences, not the stored preference's own id.
    /// </summary>
    public class Preference
    {
        [JsonProperty(PropertyName = "preferenceId")]
        public int PreferenceId { get; set; }

        [JsonProperty(PropertyName = "preferenceCaption")]
        public string PreferenceCaption { get; set; }

        [JsonProperty(PropertyName = "preferenceCategory")]
        public string PreferenceCategory { get; set; }

        [JsonProperty(PropertyName = "preferenceChecked")]
        public bool PreferenceChecked { get; set; }

        [JsonProperty(PropertyName = "preferenceIcon")]
        public string PreferenceIcon { get; set; }

        [JsonProperty(PropertyName = "preferenceIconTheme")]
        public string PreferenceIconTheme { get; set; }

        [JsonProperty(PropertyName = "preferenceViewOnly")]
        public bool PreferenceViewOnly { get; set; }

        [JsonProperty(PropertyName = "preferenceToolTip")]
        public string PreferenceToolTip { get; set; }

    } // preference

    static class Preferences
    {

        /// <summary>
        /// This is the key for the group title, and CaptionMapper maps it to itself.
        /// </summary>
        public static string SEND_ME_CONTENT_ABOUT = "send.about";  

        public static string SUPPORT_ALERTS_ICON = "warning";
        public static string PROMOTIONS_ICON = "gift";
        public static string NEW_RELEASE_PRODUCT_UPDATES_ICON = "feedback";
        public static string RENEWAL_BILLING_NOTICES_ICON = "basket";
        public static string NEWSLETTERS_AND_SAGE_COMMUNICATIONS_ICON = "chat_notes";
        public static string CUSTOMER_PARTICIPATION_REQUESTS_ICON = "individual";

        public static string THEME_DEFAULT = "default";
        public static string THEME_WARNING = "warning";

        /// <summary>
        /// Static initializers run in textual order, so the constants above are set before these
        /// tables are built. Moving these lines above the constants would fill the tables with
        /// nulls.
        /// </summary>
        public static Dictionary<string, string> IconMapper { get; } = GetIconMapper();
        public static Dictionary<string, string> ThemeMapper { get; } = GetThemeMapper();
        public static Dictionary<string, string> CaptionMapper { get; } = GetCaptionMapper();
        public static Dictionary<string, string> ToolTipMapper { get; } = GetToolTipMapper();

        /// <summary>
        /// A null argument gives null. An empty group list makes First throw, and a category
        /// missing from any of the four tables throws KeyNotFoundException.
        /// </summary>
        public static ClientPreferences WrapPreferences(StoredClientPreference prefs)
        {
            if (prefs == null)
            {
                return null;
            }
            List<Preference> preferences = new List<Preference>();
            // With three stored preferences the ids come out as 1, 2 and 3, following their stored
            // order.
            int pref_id = 1;
            foreach(StoredPreference p in prefs.PreferencesGroups.First().Preferences)
            {
                preferences.Add(new Preference()
                {
                    PreferenceId = pref_id++,
                    PreferenceCategory = p.Category,
                    PreferenceCaption = CaptionMapper[p.Category],
                    PreferenceIcon = IconMapper[p.Category],
                    PreferenceIconTheme = ThemeMapper[p.Category],
                    PreferenceChecked = p.Checked,
                    PreferenceViewOnly = p.ViewOnly,
                    PreferenceToolTip = ToolTipMapper[p.Category]
                });
            }
            // The group keeps the stored first group's Id, and its title code is
            // CaptionMapper["send.about"], which is "send.about".
            return new ClientPreferences(prefs.ClientId,
                                         new List<PreferenceGroup>()
                                         {
                                             CreatePreferenceGroup(CaptionMapper[SEND_ME_CONTENT_ABOUT],
                                             prefs.PreferencesGroups.First().Id,
                                             preferences)
                                         });
            
        }

        static PreferenceGroup CreatePreferenceGroup(string title, int id, List<Preference> preferences)
        {
            return new PreferenceGroup()
            {
                PreferenceGroupId = id,
                PreferenceGroupTitleCode = title,
                Preferences = preferences
            };
        }


        /// <summary>
        /// The keys are the category names used by stored preferences and messages. A category
        /// missing here breaks WrapPreferences, but NotificationClientMessage passes it through
        /// unchanged.
        /// </summary>
        static Dictionary<string, string> GetIconMapper()
        {
            return new Dictionary<string, string>
            {
                {"Support Alerts", SUPPORT_ALERTS_ICON },
                {"Promotions", PROMOTIONS_ICON },
                {"New Release/Product Updates", NEW_RELEASE_PRODUCT_UPDATES_ICON },
                {"Renewal/Billing Notices", RENEWAL_BILLING_NOTICES_ICON },
                {"Newsletters and Sage Communications", NEWSLETTERS_AND_SAGE_COMMUNICATIONS_ICON },
                {"Customer Participation Request", CUSTOMER_PARTICIPATION_REQUESTS_ICON },
            };
        }

        /// <summary>
        /// Only "Support Alerts" gets the warning theme, and every other listed category uses
        /// default.
        /// </summary>
        static Dictionary<string, string> GetThemeMapper()
        {
            return new Dictionary<string, string>
            {
                { "Support Alerts", THEME_WARNING },
                { "Promotions", THEME_DEFAULT },
                { "New Release/Product Updates", THEME_DEFAULT },
                { "Renewal/Billing Notices", THEME_DEFAULT },
                { "Newsletters and Sage Communications", THEME_DEFAULT },
                { "Customer Participation Request", THEME_DEFAULT }
            };
        }

        /// <summary>
        /// This is the only table with a seventh key, the group title entry that WrapPreferences
        /// looks up.
        /// </summary>
        static Dictionary<string, string> GetCaptionMapper()
        {
            return new Dictionary<string, string>
            {
                { "Support Alerts", "support.alerts" },
                { "Promotions", "promotions" },
                { "New Release/Product Updates", "new.releases" },
                { "Renewal/Billing Notices", "renewal.billing" },
                { "Newsletters and Sage Communications", "newsletters.communications" },
                { "Customer Participation Request", "participation.requests" },
                { SEND_ME_CONTENT_ABOUT, SEND_ME_CONTENT_ABOUT }
            };
        }

        /// <summary>
        /// It has the same six categories as the caption table, each mapped to its caption code
        /// with ".tooltip" appended.
        /// </summary>
        static Dictionary<string, string> GetToolTipMapper()
        {
            return new Dictionary<string, string>
            {
                {"Support Alerts", "support.alerts.tooltip" },
                {"Promotions", "promotions.tooltip" },
                {"New Release/Product Updates", "new.releases.tooltip" },
                {"Renewal/Billing Notices", "renewal.billing.tooltip" },
                {"Newsletters and Sage Communications", "newsletters.communications.tooltip" },
                {"Customer Participation Request", "participation.requests.tooltip" }
            };
        }
    }
}
