// Stand-in for the notifications client library's Client (Sage.QUATATRA.Notifications.Client): one
// connection to the notification server over a web socket. The server sends JSON frames
//   {"type":"messages","messages":[StoredMessage...]}  and  {"type":"preferences","preferences":StoredClientPreference}
// which the client keeps (flags set here stay); changes made here (read, deleted, acknowledged,
// preference checked) go back as {"type":"message",...} / {"type":"preferences",...} when SendChanges is called.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.QUATATRA.Notifications.Client.Configuration;
using Sage.QUATATRA.Notifications.Client.Model;
using Sage.QUATATRA.Notifications.Client.WebSockets;

namespace Sage.QUATATRA.Notifications.Client
{
    public class Client
    {
        private static Client _instance;
        private NotificationSocket _socket;
        private readonly List<StoredMessage> _messages = new List<StoredMessage>();

        public static ClientConfiguration Configuration { get; set; } = new ClientConfiguration();

        public static Client Instance
        {
            get { return _instance ?? (_instance = new Client()); }
        }

        public static event EventHandler Connected;
        public static event EventHandler Disconnecting;
        public static event EventHandler MessagesChanged;
        public static event EventHandler PreferencesChanged;

        /// <summary>Connects to the server in Configuration; Connected is raised once it answers.</summary>
        public static void Connect()
        {
            Instance.Open();
        }

        public static void Disconnect()
        {
            Disconnecting?.Invoke(Instance, EventArgs.Empty);
            Instance.Close();
        }

        public StoredClientPreference Preferences { get; private set; }

        public IEnumerable<StoredMessage> AllMessages
        {
            get { lock (_messages) return _messages.ToList(); }
        }

        public bool IsConnected()
        {
            return _socket != null && _socket.IsOpen;
        }

        /// <summary>Messages not deleted, not past their end date, and (onlyUnread) not read.</summary>
        public IEnumerable<StoredMessage> GetFilteredMessages(bool onlyUnread)
        {
            return AllMessages.Where(m => !m.MessageDeleted && (m.EndDate == null || m.EndDate > DateTimeOffset.Now) && (!onlyUnread || !m.MessageRead))
                .OrderByDescending(m => m.SentDate);
        }

        /// <summary>Messages for the pop-ups: not yet seen, closed or deleted, and still current.</summary>
        public List<StoredMessage> GetActiveUnseenMessages()
        {
            return GetFilteredMessages(false).Where(m => !m.MessageSeen && !m.MessageAcknowledged && !m.MessageRead).ToList();
        }

        public void MarkAllMessagesAsSeen()
        {
            bool changed = false;
            foreach (var message in AllMessages.Where(m => !m.MessageSeen))
            {
                message.MessageSeen = true;
                changed = true;
            }
            if (changed)
                MessagesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Sends the flags of every message and the preferences back to the server.</summary>
        public void SendChanges()
        {
            foreach (var message in AllMessages)
                _socket.Send(new { type = "message", message });
            if (Preferences != null)
                _socket.Send(new { type = "preferences", preferences = Preferences });
        }

        private void Open()
        {
            _socket = new NotificationSocket(new Uri(Configuration.ServerUrl + "?crmId=" + Uri.EscapeDataString(Configuration.CrmId ?? string.Empty)));
            _socket.Received += OnReceived;
            _socket.Open();
            Connected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Closes the connection; what the server sent is dropped with it.</summary>
        private void Close()
        {
            _socket?.Dispose();
            _socket = null;
            lock (_messages) _messages.Clear();
            Preferences = null;
        }

        private void OnReceived(Newtonsoft.Json.Linq.JObject frame)
        {
            switch ((string)frame["type"])
            {
                case "messages":
                    lock (_messages)
                    {
                        foreach (var message in frame["messages"].ToObject<List<StoredMessage>>())
                        {
                            var kept = _messages.FirstOrDefault(m => m.MessageId == message.MessageId);
                            if (kept == null)
                                _messages.Add(message);
                        }
                    }
                    MessagesChanged?.Invoke(this, EventArgs.Empty);
                    break;
                case "preferences":
                    Preferences = frame["preferences"].ToObject<StoredClientPreference>();
                    PreferencesChanged?.Invoke(this, EventArgs.Empty);
                    break;
            }
        }
    }
}
