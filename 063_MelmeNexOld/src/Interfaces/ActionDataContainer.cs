/*
 * Envelope for one action or query, made of a version, a header whose Classification names the
 * service, and a payload. On read the registered service turns the payload into an object, and on
 * write it turns that object back into XML. ReadXml and WriteXml handle the XML by hand: the
 * header goes through XmlSerializer and the payload through the action or query service found for
 * the classification, with raw XML text kept when no service is registered. The result, target
 * element, manual-invoke flag and expression variables are runtime state that WriteXml never
 * writes.
 */
using MelmeNex.Old.Utilities;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MelmeNex.Old.Interfaces
{
    [Serializable]
    [XmlInclude(typeof(SignalActionDataContainer))]
    public class ActionDataContainer : IXmlSerializable
    {
        private const UInt32 SCHEMA_VERSION = 2;
        private static readonly string XML_VERSION = "Version";
        private static readonly string XML_DEFAULT_VALUE = string.Empty;

        private ActionExecutedHandler onActionExecutedEvent;
        private ActionResult m_result = ActionResult.NotSet;

        public ActionDataContainer()
        {
            Header = new ActionDataHeader();
        }

        public string Version
        {
            get { return SCHEMA_VERSION.ToString(); }
            // Null or empty input is accepted as is. Text that does not parse as an unsigned
            // number, or that names a version other than 2, throws; for example "3" or "v2".
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    UInt32 versionNumber;
                    if (!UInt32.TryParse(value, out versionNumber) || versionNumber != SCHEMA_VERSION)
                    {
                        throw new IncompatibleVersionException(SCHEMA_VERSION);
                    }
                }
            }
        }
        public ActionDataHeader Header { get; set; }
        public object ActionData { get; set; }

        [XmlIgnore]
        public ActionResult Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        [XmlIgnore]
        public IWindowIdentification Element { get; set; }

        [XmlIgnore]
        public Boolean ManualInvoke { get; set; }

        [XmlIgnore]
        public SerializableDictionary<string, RuleVariable> ExpressionVariables { get; set; }

        public virtual XmlSchema GetSchema()
        {
            return null;
        } 
            
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Accepted BETA 1.1")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Accepted BETA 1.1")]
        public virtual void ReadXml(XmlReader reader)
        {
            // Consumes the container's own start tag; the child elements are then read in order:
            // Version, header, payload.
            reader.ReadStartElement();

            string version = reader.ReadElementString(XML_VERSION);
            // Assigning through the setter validates the version before anything else is parsed.
            this.Version = version;

            XmlSerializer xsHeader = new XmlSerializer(typeof(ActionDataHeader));
            this.Header = (ActionDataHeader)xsHeader.Deserialize(reader);

            // Each child element after the header becomes the payload, so with several children
            // the last one wins. Whitespace and other non-element nodes are stepped over.
            while (!reader.EOF && reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // ReadOuterXml returns the whole element and moves the reader past it, which
                    // is what lets the loop advance.
                    string outerXml = reader.ReadOuterXml();

                    // Prepare the action data object for use within services
                    Interfaces.IActionService actionService = null;
                    Interfaces.IQueryService queryService = null;

                    // The action service is tried before the query service. A successful action
                    // lookup also records the created service with the meta factory, so it is shut
                    // down later.
                    if (ActionServiceMetaFactory.Instance.TryGetService(Header.Classification, out actionService))
                    {
                        ActionData = actionService.PrepareActionData(outerXml);
                    }
                    else if (QueryServiceMetaFactory.Instance.TryGetService(Header.Classification, out queryService))
                    {
                        ActionData = queryService.PrepareQueryData(outerXml);
                    }
                    else
                    {
                        // If this returns anything other than null or a valid container, let's log the fact that there is an action in
                        // the schema file that might not be deserialized properly.
                        ActionData = outerXml;

                        string message = string.Format("Could not locate a registered service for {0}.  Please make sure the service is properly registered", this.Header.Classification);
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.WARNING, message);
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            // Consumes the container's end tag and leaves the reader just after it.
            reader.ReadEndElement();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // Write the version
            writer.WriteElementString(XML_VERSION, null, this.Version);
            
            // Write the header.
            XmlSerializer xsHeader = new XmlSerializer(typeof(ActionDataHeader));
            // The header goes through its own XmlSerializer, matching the one ReadXml uses to read
            // it back.
            xsHeader.Serialize(writer, this.Header);

            if (this.ActionData != null)
            {
                // A null payload, or a payload of any other type, writes nothing after the header.
                if (this.ActionData is IActionData || this.ActionData is IQueryData)
                {
                    SerializeActionData(writer);                 
                }
                else if (this.ActionData is string)
                {
                    // WriteRaw writes the unparsed XML kept by ReadXml back without escaping, so a
                    // payload read without a service round-trips.
                    writer.WriteRaw(this.ActionData as string);
                }

            }
        }

        protected void SerializeActionData(XmlWriter writer)
        {
            // The query check comes first, so a payload that implements both interfaces is written
            // by the query service.
            if (this.ActionData is IQueryData)
            {
               try
                {
                    IQueryService queryService = MelmeNex.Old.QueryServiceMetaFactory.Instance.RequestService(this.Header.Classification);
                    queryService.SerializeActionData(writer, this.ActionData);
                }
                catch (System.Collections.Generic.KeyNotFoundException)
                {
                    throw;
                }
                return;
            }

            if (this.ActionData is IActionData)
            {
                try
                {
                    IActionService actionService = MelmeNex.Old.ActionServiceMetaFactory.Instance.RequestService(this.Header.Classification);
                    actionService.SerializeActionData(writer, this.ActionData);
                }
                catch (System.Collections.Generic.KeyNotFoundException)
                {
                    throw;
                }
            }
            else if (this.ActionData is string)
            {
                // A string here is escaped as text, unlike the raw write in WriteXml.
                writer.WriteString(this.ActionData as string);
            }
        }

        public void ResetResult()
        {
            // Only the stored result changes; subscribers to ActionExecuted stay attached.
            m_result = ActionResult.NotSet;
        }

        public event ActionExecutedHandler ActionExecuted
        {
            add
            {
                ActionExecutedHandler original;
                ActionExecutedHandler updated;
                // Lock-free subscribe: combine with the current delegate and publish only if no
                // other thread changed it in between, otherwise retry. This keeps concurrent
                // subscribers from being lost.
                do
                {
                    original = this.onActionExecutedEvent;
                    updated = (ActionExecutedHandler)System.Delegate.Combine(original, value);
                }
                while (original != System.Threading.Interlocked.CompareExchange(ref onActionExecutedEvent, updated, original));
            }
            remove
            {
                ActionExecutedHandler original;
                ActionExecutedHandler updated;
                // Same compare-and-retry loop for unsubscribing. Removing a handler that is not
                // subscribed leaves the invocation list unchanged.
                do
                {
                    original = this.onActionExecutedEvent;
                    updated = (ActionExecutedHandler)System.Delegate.Remove(original, value);
                }
                while (original != System.Threading.Interlocked.CompareExchange(ref onActionExecutedEvent, updated, original));
            }
        }

        public virtual void OnActionExecuted()
        {
            // Copying to a local means a handler removed on another thread after the null check
            // cannot make the call fail.
            ActionExecutedHandler actionExecuted = this.onActionExecutedEvent;

            if (actionExecuted != null)
            {
                // Subscribers receive the result as it stands at the moment of this call.
                ActionExecutedEventArgs args = new ActionExecutedEventArgs(this.m_result);
                actionExecuted(this, args);
            }
        }
    }

    /// <summary>
    /// Container that also carries a signal type, written as an attribute on its own element. It
    /// adds a SignalEvent that other code raises through OnSignal.
    /// </summary>
    public class SignalActionDataContainer : ActionDataContainer, IXmlSerializable
    {
        public const string SignalXmlAttribName = "signalType";

        private SignalActionTypes _signalType;

        public delegate void SignalHandler(ActionDataContainer sender);

        private SignalHandler onSignalEvent;

        public SignalActionDataContainer()
            : base()
        {
        }

        public SignalActionDataContainer(SignalActionTypes type)
            : base()
        {
            _signalType = type;
        }

        [XmlAttribute(SignalXmlAttribName)]
        public SignalActionTypes SignalType
        {
            get { return _signalType; }
        }

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // Attributes are read before base.ReadXml consumes the start tag; after that they are
            // no longer available.
            String signalTypeString = reader.GetAttribute(SignalXmlAttribName);
            if (!String.IsNullOrEmpty(signalTypeString))
            {
                // Enum.Parse here is case-sensitive and throws for a name not in
                // SignalActionTypes. An absent or empty attribute keeps the type from the
                // constructor, or the enum default.
                _signalType = (SignalActionTypes)Enum.Parse(typeof(SignalActionTypes), signalTypeString);
            }

            base.ReadXml(reader);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The xsi:type attribute names this subclass for readers that expect the base type.
            // Both attributes are written before base.WriteXml starts writing child elements,
            // because attributes cannot follow content.
            writer.WriteAttributeString("xsi", "type", XmlSchema.InstanceNamespace, typeof(SignalActionDataContainer).Name);
            writer.WriteAttributeString(SignalXmlAttribName, this.SignalType.ToString());

            base.WriteXml(writer);
        }

        public event SignalHandler SignalEvent
        {
            add
            {
                SignalHandler original;
                SignalHandler updated;
                // Same compare-and-retry subscription loop as ActionExecuted.
                do
                {
                    original = this.onSignalEvent;
                    updated = (SignalHandler)Delegate.Combine(original, value);
                }
                while (original != System.Threading.Interlocked.CompareExchange(ref onSignalEvent, updated, original));
            }
            remove
            {
                SignalHandler original;
                SignalHandler updated;
                do
                {
                    original = this.onSignalEvent;
                    updated = (SignalHandler)Delegate.Remove(original, value);
                }
                while (original != System.Threading.Interlocked.CompareExchange(ref onSignalEvent, updated, original));
            }
        }

        public virtual void OnSignal(ActionDataContainer sender)
        {
            // Handlers receive the sender that was passed in, which need not be this container.
            SignalHandler localSignalEvent = onSignalEvent;

            if (localSignalEvent != null)
            {
                localSignalEvent(sender);
            }
        }
    }
}
