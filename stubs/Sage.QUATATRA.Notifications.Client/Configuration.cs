// Stand-in for the notifications client library's settings (Sage.QUATATRA.Notifications.Client.Configuration).
namespace Sage.QUATATRA.Notifications.Client.Configuration
{
    public class ClientConfiguration
    {
        /// <summary>The notification server (ws://...); from the appSetting "quatatra:ServerUrl" unless set.</summary>
        public string ServerUrl { get; set; } = DefaultServerUrl;

        private static readonly string DefaultServerUrl = System.Configuration.ConfigurationManager.AppSettings["quatatra:ServerUrl"];
        /// <summary>The folder of the notification centre's page (index.html).</summary>
        public string ContentPath { get; set; }
        public string Locale { get; set; } = "en-US";
        /// <summary>The customer's id, which the server keeps the messages under.</summary>
        public string CrmId { get; set; }
    }
}
