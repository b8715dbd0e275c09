/*
 * Turns a stored message into the JSON shape the notifications page reads. It picks the subject
 * and text for the configured locale, maps the category to an icon and a theme, and takes the link
 * from ActualUrl. The constructor reads the locale first because SetLocaleMessageDetails filters
 * by it. The category mapping happens in the MessageType and MessageTheme getters, so the backing
 * fields keep the raw category.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;

using Sage.QUATATRA.Notifications.Client.Model;
using Sage.QUATATRA.Notifications.Client.WebSockets;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    class NotificationClientMessage
    {
        /// <summary>
        /// These hold raw values, and the public getters translate them on every read, including
        /// during serialization.
        /// </summary>
        string _messageTheme;
        string _messageType;
        string _locale;

        [JsonProperty(PropertyName = "messageId")]
        public string MessageId { get; set; }

        [JsonProperty(PropertyName = "messageSubject")]
        public string Subject { get; set; }

        [JsonProperty(PropertyName = "messageText")]
        public string Text { get; set; }

        [JsonProperty(PropertyName = "expired")]
        public bool Expired { get; set; }

        [JsonProperty(PropertyName = "sentDate")]
        public DateTimeOffset? SentDate { get; set; }

        /// <summary>
        /// MessageType and MessageTheme are both fed the same category. "Support Alerts" serializes
        /// as icon "warning" and theme "warning", while an unmapped category is emitted as it is.
        /// </summary>
        [JsonProperty(PropertyName = "messageType")]
        public string MessageType
        {
            get { return MapToCarbonIcon(_messageType); }
            set { _messageType = value; }
        }

        [JsonProperty(PropertyName = "messageTheme")]
        public string MessageTheme
        {
            get { return MapToCarbonTheme(_messageTheme); }
            set { _messageTheme = value; }
        }

        [JsonProperty(PropertyName = "link")]
        public string Link { get; set; }

        [JsonProperty(PropertyName = "endDate")]
        public DateTimeOffset? EndDate { get; set; }

        [JsonProperty(PropertyName = "clientId")]
        public string ClientId { get; set; }

        [JsonProperty(PropertyName = "messageRead")]
        public bool MessageRead { get; set; }

        [JsonProperty(PropertyName = "dismissed")]
        public bool Dismissed { get; set; }

        [JsonIgnore]
        public string OriginalSubject { get; set; }
        [JsonIgnore]
        public string OriginalText { get; set; }

        /// <summary>
        /// Link is assigned twice, and the value that remains is the ActualUrl result, which may
        /// carry the tracking parameter.
        /// </summary>
        public NotificationClientMessage(StoredMessage message)
        {
            // The locale is lowercased because the key comparison below uses Equals, which is
            // case-sensitive.
            _locale = Client.Configuration.Locale.ToLower();
            SetLocaleMessageDetails(message);
            MessageId = message.MessageId.ToString();
            MessageType = message.Category;
            MessageTheme = message.Category;
            SentDate = message.SentDate;
            Link = message.Url;
            EndDate = message.EndDate;
            ClientId = Client.Instance.Preferences.ClientId;
            MessageRead = message.MessageRead;
            Link = message.ActualUrl();
        }

        string MapToCarbonIcon(string category)
        {
            if (Preferences.IconMapper.ContainsKey(category))
                return Preferences.IconMapper[category];
            else
                return category;
        }

        string MapToCarbonTheme(string category)
        {
            if (Preferences.ThemeMapper.ContainsKey(category))
                return Preferences.ThemeMapper[category];
            else
                return category;
        }

        /// <summary>
        /// First throws when no entry has the locale key, and the catch then falls back to entry 0
        /// of both lists. If only the text lacks the locale, the subject is reset to entry 0 as
        /// well. An empty list makes the fallback throw out of the constructor.
        /// </summary>
        void SetLocaleMessageDetails(StoredMessage message)
        {
            try
            {
                Subject = message.Subject.Where(m => m.key.Equals(_locale)).Select(m => m.value).First();
                Text = message.Text.Where(m => m.key.Equals(_locale)).Select(m => m.value).First();
            }
            catch (Exception)
            {
                Subject = message.Subject[0].value;
                Text = message.Text[0].value;
            }
            // The unescaped copies are kept before the replacements below alter the display
            // strings.
            OriginalSubject = Subject;
            OriginalText = Text;
            // Line breaks are removed, double quotes get a backslash and apostrophes become "#27",
            // so He's "new" becomes He#27s \"new\".
            Subject = Subject.Replace("\r\n", "").Replace("\n", "").Replace("\"", @"\""").Replace("'", @"#27");
            Text = Text.Replace("\r\n", "").Replace("\n", "").Replace("\"", @"\""").Replace("'", @"#27");
        }
    }
}
