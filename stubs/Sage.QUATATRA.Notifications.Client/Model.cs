// Stand-in for the message and preference model of the notifications client library
// (Sage.QUATATRA.Notifications.Client.Model), with the members 021 uses.
using System;
using System.Collections.Generic;

namespace Sage.QUATATRA.Notifications.Client.Model
{
    /// <summary>A text in one language ("en-US" ...).</summary>
    public class LocalizedText
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    public class StoredMessage
    {
        public Guid MessageId { get; set; }
        public string ClientId { get; set; }
        public string Category { get; set; }
        public List<LocalizedText> Subject { get; set; } = new List<LocalizedText>();
        public List<LocalizedText> Text { get; set; } = new List<LocalizedText>();
        public string Url { get; set; }
        public DateTimeOffset? SentDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        public bool MessageRead { get; set; }
        public bool MessageSeen { get; set; }
        public bool MessageDeleted { get; set; }
        /// <summary>Closed in its pop-up.</summary>
        public bool MessageAcknowledged { get; set; }
    }

    public class StoredPreference
    {
        public int Id { get; set; }
        public string Category { get; set; }
        public bool Checked { get; set; }
        public bool ViewOnly { get; set; }
    }

    public class StoredPreferenceGroup
    {
        public int Id { get; set; }
        public List<StoredPreference> Preferences { get; set; } = new List<StoredPreference>();
    }

    public class StoredClientPreference
    {
        public string ClientId { get; set; }
        public List<StoredPreferenceGroup> PreferencesGroups { get; set; } = new List<StoredPreferenceGroup>();
    }
}
