/*
 * Holds the start-up options that are serialized to JSON and passed to the page's init script: the
 * locale, the Pendo flag, the visitor id and the CRM id.
 */
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;

using Sage.QUATATRA.Notifications.Client.Model;
using Sage.QUATATRA.Notifications.Client.WebSockets;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    class NotificationClientSettings
    {
        [JsonProperty(PropertyName = "locale")]
        public string Locale { get; set; }

        [JsonProperty(PropertyName = "pendoEnabled")]
        public bool PendoEnabled { get; set; }

        [JsonProperty(PropertyName = "clientId")]
        public string ClientId { get; set; }

        /// <summary>
        /// This is the raw configured CrmId, whereas ClientId is the hash built from it and the
        /// machine name.
        /// </summary>
        [JsonProperty(PropertyName = "crmId")]
        public string CrmId { get; set; }
    }
}
