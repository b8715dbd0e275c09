using System;
using System.Xml;
using System.Xml.Serialization;
using MelmeNex.Shared;

namespace MelmeNex.Core
{
    /// <summary>
    /// This is a placeholder for specialized action container for a generic signal action (as necessary)
    /// Also serves as a base class for the serializer.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SignalActionDataContainer))]
    public class ActionDataContainer : IXmlSerializable
    {
        //keeps track of the action result via the OnActionExecuted method
        private ActionResult m_result = ActionResult.NotSet;

        /// <summary>
        /// Constructor
        /// </summary>
        public ActionDataContainer()
        {
            // Header is never null after construction, so an action that names no classification
            // still has a header to read.
            Header = new ActionDataHeader();
        }

        /// <summary>
        /// Returns or sets the version of the serialized action data.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Returns or sets the actions header
        /// </summary>
        public ActionDataHeader Header { get; set; }

        /// <summary>
        /// Returns or sets the action data container
        /// </summary>
        public object ActionData { get; set; }

        /// <summary>
        /// Returns or sets the <see cref="ActionResult"/> after the action has executed.
        /// </summary>
        [XmlIgnore]
        public ActionResult Result { get { return m_result; } set { m_result = value; } }

        /// <summary>
        /// Returns or sets the <see cref="ActionsEventDescription"/> which was provided by the
        /// event that launched the action
        /// </summary>
        [XmlIgnore]
        public ActionsEventDescription EventDescription { get; set; }

        /// <summary>
        /// Set to TRUE when the action system is to be invoked outside the normal
        /// rulebase processing.  (Meaning we'er executing actions without a rule,
        /// the activeruleids will not be set in the IAdvisorContext and we need to 
        /// manually add them to the auditing records.
        /// </summary>
        [XmlIgnore]
        public bool ManualInvoke { get; set; }

        /// <summary>
        /// Contains a dictionary of results from IExpression variables.
        /// This should only be populated in a iterated action.
        /// $(ItemIndex$)  - is reserved.  
        /// </summary>
        [XmlIgnore]
        public SerializableDictionary<string, RuleVariable> ExpressionVariables { get; set; }

        #region IXmlSerializable Members


        /// <summary>
        /// The element name must match between WriteXml and ReadXml, because ReadXml expects
        /// Version as the first child.
        /// </summary>
        private static readonly string XML_VERSION = "Version";
        private static readonly string XML_DEFAULT_VALUE = string.Empty;


        /// <summary>
        /// InheritDoc
        /// </summary>
        public virtual System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Desrializes the action data container from xml.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            //signal should be read in on derived class

            reader.ReadStartElement();

            //getting the version 1st
            string version = reader.ReadElementString(XML_VERSION);
            // The order is fixed: Version, then the header, then the payload. The header must be
            // read first because its Classification selects the service that parses the payload.
            Version = version;

            //getting the header
            var serializer = new XmlSerializer(typeof(ActionDataHeader));
            // The deserializer consumes the whole header element and leaves the reader on the next
            // node.
            Header = (ActionDataHeader)serializer.Deserialize(reader);


            //determining the action data
            while (!(reader.EOF || reader.NodeType == XmlNodeType.EndElement))
            {
                // Whitespace, comments and other non-element nodes are skipped one node at a time
                // until the container's end element or the end of the stream.
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // ReadOuterXml also advances the reader past the element, so each payload
                    // element is handed over exactly once. If several elements are present, only
                    // the last one is kept in ActionData.
                    string rawData = reader.ReadOuterXml();
                    IAdvisorService service = null;
                    IActionService actionService = null;
                    IQueryService queryService = null;

                    // A registered service that is neither an action nor a query service leaves
                    // ActionData unchanged.
                    if (AdvisorSystem.Instance.TryGetService(Header.Classification, out service))
                    {
                        //we have an action
                        if (service is IActionService)
                        {
                            actionService = service as IActionService;
                            //let the action service handle the action
                            ActionData = actionService.PrepareActionData(rawData);
                        }
                        else if (service is IQueryService)
                        {
                            queryService = service as IQueryService;
                            ActionData = queryService.PrepareQueryData(rawData);
                        }
                    }
                    else
                    {
                        //Provide some raw data for diagnostics and problem solving.
                        ActionData = rawData;
                        // When no service is registered, the raw XML is kept and the header is
                        // flagged, so the container can still be written back out unchanged.
                        Header.InvalidClassification = true;
                        string message = string.Format("Could not locate a registered service for {0}.  Please make sure the service is properly registered", Header.Classification);
                        Shared.Logging.AdvisorTraceSource.Instance.TraceWarning(message);
                    }
                }
                else
                {
                    // Read is needed here, because without it the loop would never advance past a
                    // non-element node.
                    reader.Read();
                }
            }

            // This consumes the container's own end element, matching the ReadStartElement above.
            reader.ReadEndElement();  //end of action data container (whether it's a ServiceActionContainer or ApplicationActionContainer, the
            //root element matches the derived class name);
        }

        /// <summary>
        /// Serializes the action data container to xml.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            //signal should be serialized by the derived class

            writer.WriteElementString(XML_VERSION, null, Version);

            //serializing the header
            var serializer = new XmlSerializer(typeof(ActionDataHeader));

            // The header is written before the payload so that ReadXml can resolve the service
            // from its Classification before it parses the payload.
            serializer.Serialize(writer, Header);

            //hand the ActionData tot he appropriate service (assuming it's not NULL)
            if (ActionData != null)
            {
                // Payloads of any other type are not written at all.
                if (ActionData is IServiceData)
                {
                    SerializeActionData(writer);
                }
                else if (ActionData is string)
                {
                    // A string payload is raw XML kept from an unresolved read, so it is written
                    // unescaped to round-trip as markup.
                    writer.WriteRaw(ActionData as string);
                }
            }

        }

        /// <summary>
        /// this will serialize the payload action data
        /// </summary>
        /// <param name="writer"></param>
        protected void SerializeActionData(XmlWriter writer)
        {
            //serializing the action data
            if (ActionData is IServiceData)
            {
                IAdvisorService service = null;
                // When no service is found, nothing is written for the payload apart from a debug
                // trace.
                if (AdvisorSystem.Instance.TryGetService(Header.Classification, out service))
                {
                    //we have an action
                    if (service is IQueryService)
                    {
                        IQueryService queryService = service as IQueryService;
                        queryService.SerializeActionData(writer, ActionData);
                    }
                    else if (service is IActionService)
                    {
                        IActionService actionService = service as IActionService;
                        actionService.SerializeActionData(writer, ActionData);
                    }
                }
                else
                {
                    Shared.Logging.AdvisorTraceSource.Instance.TraceDebug("Unable to find service during serialization");
                }
            }
            else if (ActionData is string)
            {
                // In this method a string payload is escaped as text, unlike WriteXml, which
                // writes it raw.
                writer.WriteString(ActionData as string);
            }
        }

        #endregion

        /// <summary>
        /// Assigns <see cref="ActionResult.NotSet"/> to the <see cref="Result"/> property.
        /// </summary>
        public void ResetResult()
        {
            m_result = ActionResult.NotSet;
        }

        /// <summary>
        /// Raises the <see cref="ActionExecuted"/> event.  Should be called after the action has been executed.
        /// Need to set the <see cref="Result"/> within this method.
        /// </summary>
        public virtual void OnActionExecuted()
        {
            // A missing result is only logged; the event is still raised, and handlers then
            // receive NotSet.
            if (m_result == ActionResult.NotSet)
            {
                string msg = "The ActionDataContainer.Result property was not set by the service handling " + Header.Classification;
                Shared.Logging.AdvisorTraceSource.Instance.TraceError(msg);
            }

            // A local copy keeps the null check and the call consistent if a handler is removed on
            // another thread.
            ActionExecutedHandler handler = ActionExecuted;
            if (handler != null)
            {
                ActionExecutedEventArgs args = new ActionExecutedEventArgs(Result);
                handler(this, args);
            }
        }

        /// <summary>
        /// Occurs when the action has been executed.
        /// </summary>
        public event ActionExecutedHandler ActionExecuted;
    }

    /// <summary>
    /// Specialized action container for a signal action (as necessary)
    /// </summary>
    public class SignalActionDataContainer : ActionDataContainer, IXmlSerializable
	{
		/// <summary>
		/// Attribute name shared by ReadXml and WriteXml; changing it stops previously saved signal
		/// actions from restoring their type.
		/// </summary>
		public const string SignalXmlAttribName = "signalType";
		private SignalActionTypes _signalType;

		/// <summary>
		/// Constructor
		/// </summary>
		public SignalActionDataContainer()
			: base()
		{ }

		public SignalActionDataContainer(SignalActionTypes type)
			: base()
		{
			_signalType = type;
		}

		/// <summary>
		/// the unique serialized ID of the signal
		/// </summary>
		[System.Xml.Serialization.XmlAttribute(SignalXmlAttribName)]
		public SignalActionTypes SignalType
		{
			get { return _signalType; }
		}

		#region IXmlSerializable Members

		/// <summary>
		/// InheritDoc
		/// </summary>
		public override System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// InheritDoc
		/// </summary>
		public override void ReadXml(System.Xml.XmlReader reader)
		{
			//read the signalID from the attibute
			string attribute = reader.GetAttribute(SignalXmlAttribName);
			if (!string.IsNullOrEmpty(attribute))
			{
                // Enum.Parse throws on a name that is not a SignalActionTypes member. A missing or
                // empty attribute leaves the type at its default.
                _signalType = (SignalActionTypes)Enum.Parse(typeof(SignalActionTypes), attribute);
			}

			//read the rest of the document
			base.ReadXml(reader);
		}

		/// <summary>
		/// InheritDoc
		/// </summary>
		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			//write the type attribute for derived serializer
			writer.WriteAttributeString("xsi", "type", System.Xml.Schema.XmlSchema.InstanceNamespace, typeof(SignalActionDataContainer).Name);

			// Attributes must be written before base.WriteXml, because the base writes child
			// elements.
			writer.WriteAttributeString(SignalXmlAttribName, SignalType.ToString());

			//select the derived serializer
			base.WriteXml(writer);
		}

		#endregion

		public delegate void SignalHandler(ActionDataContainer sender);

		/// <summary>
		/// upon receipt of the signal
		/// </summary>
		public event SignalHandler SignalEvent;

		/// <summary>
		/// Handlers receive the container passed in as sender, which need not be this instance.
		/// </summary>
		public virtual void OnSignal(ActionDataContainer sender)
		{
			SignalHandler handler = SignalEvent;
			if (handler!=null)
			{
				handler(sender);
			}
		}
    }
}
