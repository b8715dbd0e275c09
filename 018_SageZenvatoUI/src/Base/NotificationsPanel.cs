using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Sage.QUATATRA.Notifications.Client;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The panel of the in-product notifications (the notifications client's control).
    /// </summary>
    public class NotificationsPanel : UserControl
    {
        /// <summary>
        /// The notifications client's settings for this program, made once at the start of the
        /// session: the notification centre's page ships in the program's "Notifications" folder and
        /// is shown in the user's language; the server address stays the client's setting.
        /// </summary>
        public static class NotificationsClientConfig
        {
            public static void Initialize()
            {
                Client.Configuration.ContentPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Notifications");
                Client.Configuration.Locale = CultureInfo.CurrentUICulture.Name;
            }
        }
    }
}
