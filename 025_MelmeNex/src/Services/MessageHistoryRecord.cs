using System;
using System.IO;
using System.Xml;
using MelmeNex.Core;

namespace MelmeNex.Services
{
    /// <summary>
    /// A message in the user's message history: which message was shown in which context, when,
    /// how often by rules, whether it is bookmarked, and the action data to show it again.
    /// </summary>
    public class MessageHistoryRecord : IMessageHistoryRecord
    {
        internal MessageHistoryRecord()
        {
            EntityState = EntityPersistState.Added;
        }

        public MessageHistoryRecord(ActionDataContainer container) : this()
        {
            string[] context = AdvisorSystem.Instance.Configuration.GetCurrentContext();
            ContextID = context[(int)ContextColumns.ContextId];
            UserId = context[(int)ContextColumns.UserId];
            Timestamp = DateTime.Now;
            BubbleActionData data = container.ActionData as BubbleActionData;
            if (data != null)
            {
                MessageGuid = data.MessageID;
                MessageTitle = string.IsNullOrEmpty(data.Name) ? data.MessagePath : data.Name;
                WindowsTitleHash = data.WndID != null && data.WndID.HostWindowId != null ? data.WndID.HostWindowId.GetHashCode().ToString("X8") : string.Empty;
            }
            using (var writer = new StringWriter())
            {
                using (var xml = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    xml.WriteStartElement(container.GetType().Name);
                    container.WriteXml(xml);
                    xml.WriteEndElement();
                }
                DisplayActionPayload = writer.ToString();
            }
        }

        public int RecordNumber { get; set; }
        public string ContextID { get; set; }
        public string UserId { get; set; }
        public string WindowsTitleHash { get; set; }
        public Guid MessageGuid { get; set; }
        public string MessageTitle { get; set; }
        public DateTime Timestamp { get; set; }
        public string DisplayActionPayload { get; set; }
        public bool IsBookmarked { get; set; }
        public int Revision { get; set; }
        public int RuleEvaluationDisplayCount { get; set; }
        public EntityPersistState EntityState { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
