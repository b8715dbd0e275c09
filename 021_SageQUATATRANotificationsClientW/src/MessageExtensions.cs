/*
 * Builds the link a stored message should open. When IPM tracking is enabled and the URL already
 * carries a query string, the customer id is added as one more parameter.
 */
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

using Sage.QUATATRA.Notifications.Client.Model;
using Sage.QUATATRA.Notifications.Client.WebSockets;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    static class MessageExtensions
    {
        const string BPID_URL_PARAM = "&CustID=";

        /// <summary>
        /// The result is "&amp;CustID=" followed by the configured CrmId, read anew on each access.
        /// </summary>
        static string IPMQueryString { get { return BPID_URL_PARAM + Client.Configuration.CrmId; } }

        public static string ActualUrl(this StoredMessage message)
        {
            if (message.Url == null)
                return null;
            // For example, "page?id=5" becomes "page?id=5&CustID=" plus the CrmId. A URL with no
            // "?name=" part is returned unchanged.
            if (ConfigHelper.EnableIPMTracking && Regex.IsMatch(message.Url, @"\?[A-z]+="))
                return message.Url + IPMQueryString;
            else
                return message.Url;
        }
    }
}
