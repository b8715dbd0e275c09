/*
 * Hosts the embedded notifications page and keeps it in step with the shared Client. Initialize
 * must be called first to register the browser and the script callback object. The page is created
 * only when Client raises Connected, and on Disconnecting it is disposed and the control hidden.
 * Message and preference changes are pushed into the page by running named script functions, and
 * ShowMessages and ShowPreferences switch views. m_showingMessages tracks whether the message list
 * is on screen, so messages that arrive while it is visible are marked seen at once.
 */
using Newtonsoft.Json;
using Sage.QUATATRA.Notifications.Client.BrowserComponent;
using Sage.QUATATRA.Notifications.Client.Common;

using Sage.QUATATRA.Notifications.Client.WebSockets;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    /// <summary>
    /// This is the main class to create/show the Notifications Control
    /// </summary>    
	[System.ComponentModel.DesignTimeVisible(true)]
	public class NotificationsControl : Control
	{
        /// <summary>
        /// These are names of script functions in the page, and ExecuteScript calls them by name.
        /// </summary>
        private static readonly string UpdateMessagesScript = "NotificationsApp_updateMessages";
        private static readonly string UpdateConfigScript = "NotificationsApp_updateConfig";
        private static readonly string InitComponentScript = "NotificationsApp_initComponent";
        private static readonly string ShowMessagesScript = "NotificationsApp_showMessages";
        private static readonly string ShowPreferencesScript = "NotificationsApp_showConfig";

        private const string CALLBACKID = "parentApp";

        private const string BROWSER_INDEX = "index.html";

        /// <summary>
        /// ShowMessages and the page's MessagesShown event set this flag. Showing preferences or
        /// hiding the control clears it.
        /// </summary>
        private bool m_showingMessages;

        NotificationsBrowser NotificationsBrowserControl { get; set; }
        IBrowser CustomBrowser { get; set; }

        /// <summary>
        /// Control constructor
        /// </summary>
        public NotificationsControl()
        {
            Client.MessagesChanged += _client_MessagesChanged;
            Client.Connected += Client_Connected;
            Client.Disconnecting += Client_Disconnecting;
            Client.PreferencesChanged += Client_PreferencesChanged;
        }

        /// <summary>
        /// Override for the Dispose, to remove any previously set event handler
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Client.MessagesChanged -= _client_MessagesChanged;
                Client.Connected -= Client_Connected;
                Client.Disconnecting -= Client_Disconnecting;
                Client.PreferencesChanged -= Client_PreferencesChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This event is Fired when the control needs to be hide/close
        /// </summary>
        [System.ComponentModel.Category("Configuration")]
        [System.ComponentModel.Description("the control needs to be hidden/closed")]
        public event EventHandler HideControl;

        private void Callback_HideControl(object sender, EventArgs e)
        {
            HideControl?.Invoke(this, e);
        }

        /// <summary>
        /// The event is ignored while the control is hidden, so a page that switches to messages in
        /// the background does not mark them seen.
        /// </summary>
        private void Callback_MessagesShown(object sender, EventArgs e)
        {
            if (Visible)
            {
                m_showingMessages = true;
                Client.Instance.MarkAllMessagesAsSeen();
            }
        }

        private void Callback_PreferencesShown(object sender, EventArgs e)
        {
            m_showingMessages = false;
        }

        /// <summary>
        /// Every time the preferences change, this method is called to update the browser
        /// </summary>
        void Client_PreferencesChanged(object sender, EventArgs e)
        {
            // The call is null-conditional because preference changes can come before Connected
            // has created the page or after Disconnecting has released it.
            NotificationsBrowserControl?.ExecuteScript(UpdateConfigScript, null);
        }

        void _client_MessagesChanged(object sender, EventArgs e)
        {
            // While the message list is on screen, new messages count as seen at once. Otherwise
            // they stay unseen until the list is shown.
            if (Visible && m_showingMessages)
            {
                Client.Instance.MarkAllMessagesAsSeen();
            }
            NotificationsBrowserControl?.ExecuteScript(UpdateMessagesScript, null);
        }

        void Client_Disconnecting(object sender, EventArgs e)
        {
            // Client events may arrive on another thread, so the handler re-enters itself on the
            // UI thread. IsDisposed is checked first because Invoke on a disposed control throws.
            if (!IsDisposed)
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => { Client_Disconnecting(sender, e); }));
                }
                else
                {
                    if (NotificationsBrowserControl != null)
                    {
                        // The browser is removed from Controls before it is disposed. The property
                        // is then nulled so later script calls are skipped.
                        Controls.Remove(NotificationsBrowserControl);
                        NotificationsBrowserControl.Dispose();
                        NotificationsBrowserControl = null;
                    }

                    Hide();
                }
            }
        }

        void Client_Connected(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { Client_Connected(sender, e); }));
            }
            else
            {
                // A new page is built on every Connected event, and the previous one is expected
                // to have been released by Disconnecting.
                InitializeNotificationsBrowser();
            }
        }

        void InitializeNotificationsBrowser()
        {
            // The client must be connected and a content folder must be set, because index.html is
            // loaded from that folder.
            if (!Client.Instance.IsConnected())
                throw new Exception("The Client must be connected before the browser is initialized");

            if (String.IsNullOrWhiteSpace(Client.Configuration.ContentPath))
            {
                throw new ArgumentException
                    ("Required Value", "ContentFolder");
            }

            var clientSettings = new NotificationClientSettings() 
                { 
                    Locale = Client.Configuration.Locale.Replace("-",""), 
                    PendoEnabled = ConfigHelper.PendoEnabled, 
                    CrmId = Client.Configuration.CrmId,
                    ClientId = CreateVistorID()

                };

            string defaultOptions = JsonConvert.SerializeObject(clientSettings).Replace("\r\n", "");

            NotificationsBrowserControl = new NotificationsBrowser(CustomBrowser);
            NotificationsBrowserControl.Location = new Point(0, 0);
            NotificationsBrowserControl.Dock = DockStyle.Fill;
            Controls.Add(NotificationsBrowserControl);
            // The page loads index.html from the content folder and then calls the init function
            // with the serialized settings as its single argument.
            NotificationsBrowserControl.Initialize(Path.Combine(Client.Configuration.ContentPath, BROWSER_INDEX), InitComponentScript, new object[] { defaultOptions });
        }

        /// <summary>
        /// Hashes the CRM id joined to the machine name with SHA-1 and writes the result as 40
        /// uppercase hex digits. The same pair always gives the same id, so it stays stable across
        /// restarts on one machine.
        /// </summary>
        string CreateVistorID()
        {
            string input = Client.Configuration.CrmId + Environment.MachineName; 
            SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider(); 
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input); 
            byte[] bhash = sha.ComputeHash(bytes); 
            StringBuilder sb = new StringBuilder(); 
            foreach (byte b in bhash)
            { 
                sb.Append(b.ToString("X2")); 
            } 
            return sb.ToString();
        }


        /// <summary>
        /// Method to set/register the custom browser
        /// </summary>
        public void Initialize(IBrowser customBrowser)
        {
            // InitializeNotificationsBrowser passes whatever is stored here to the new browser, so
            // this should run before the client connects.
            CustomBrowser = customBrowser;
            // A new callback object is made on each call, and its events are routed to this
            // control before it is registered with the browser.
            var callback = new NotificationsCallback();
            
            callback.HideControl += Callback_HideControl;
            callback.MessagesShown += Callback_MessagesShown;
            callback.PreferencesShown += Callback_PreferencesShown;
           
            CustomBrowser.SetupJScriptObject(callback);
        }

        /// <summary>
        /// Method to show the preference window
        /// </summary>
        public void ShowPreferences()
        {
            // Both calls are skipped while no page exists, yet the control still becomes visible.
            NotificationsBrowserControl?.InitCustomBrowser();
            NotificationsBrowserControl?.ExecuteScript(ShowPreferencesScript, null);
            m_showingMessages = false;
            Visible = true;
        }

        /// <summary>
        /// Method to show the messages window
        /// </summary>
        public void ShowMessages()
        {
            NotificationsBrowserControl?.InitCustomBrowser();
            // Messages are marked seen before the view script runs, even when no page exists yet.
            Client.Instance.MarkAllMessagesAsSeen();
            NotificationsBrowserControl?.ExecuteScript(ShowMessagesScript, null);
            m_showingMessages = true;
            Visible = true;
        }

        /// <summary>
        /// on visible changed
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Hiding the control resets m_showingMessages, so messages that arrive while it is
            // hidden stay unseen.
            if (Visible)
            {
                BringToFront();
            }
            else
            {
                SendToBack();
                m_showingMessages = false;
            }
        }
	}
}
