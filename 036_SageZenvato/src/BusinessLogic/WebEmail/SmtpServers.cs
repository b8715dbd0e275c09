/*
 * A fixed catalogue of preset SMTP servers, each named by one of the display-name constants.
 */
using System.Collections.Generic;

namespace Sage.Zenvato.BusinessLogic.WebEmail
{
    public class SmtpServers
    {
        public const string GMAIL_DISPLAY_NAME = "Gmail";
        public const string YAHOO_DISPLAY_NAME = "Yahoo";
        public const string OUTLOOK_DISPLAY_NAME = "Outlook.com";
        public const string CUSTOM_DISPLAY_NAME = "Other";

        /// <summary>
        /// The list order is the order written here. Every preset uses port 587 with SSL, while the
        /// "Other" entry has an empty host and port 0, which SmtpServer.Send would pass to
        /// SmtpClient unchanged if that entry were selected as it is.
        /// </summary>
        public static readonly List<SmtpServer> AvailableServers = new List<SmtpServer>
        {
            new SmtpServer{Name = OUTLOOK_DISPLAY_NAME, Host = "smtp.office365.com", Port = 587, UseSSL = true},
            new SmtpServer { Name = GMAIL_DISPLAY_NAME, Host = "smtp.gmail.com", Port = 587, UseSSL = true },
            new SmtpServer { Name = YAHOO_DISPLAY_NAME, Host = "smtp.mail.yahoo.com", Port = 587, UseSSL = true },
            new SmtpServer { Name = CUSTOM_DISPLAY_NAME, Host = string.Empty, Port = 0, UseSSL = true },
        };
    }
}
