/*
 * Shows advisor bubble messages. An incoming action is marshaled onto the thread that built the
 * service and its message path is resolved through an imported message provider. Empty window ids
 * are filled in from the event description, and the bubble is passed to a BubbleActionManager kept
 * per top-window key. Pre- and post-execution hooks store the action's window identifier under its
 * header id and restore it afterwards. Bubble callbacks come back through the Do* methods, which
 * record tracking and raise the public events. Initialize must run before Start, which only moves
 * the state from Initialized to Running.
 */
namespace MelmeNex.Services
{
    using MelmeNex.Core;
    using MelmeNex.Shared;
    using MelmeNex.Shared.Configuration;
    using MelmeNex.Shared.Logging;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// The MEF export makes this class discoverable as an IAdvisorService. The message provider
    /// arrives through the [Import] field below, and PostComposeExtensions reports whether one was
    /// supplied.
    /// </summary>
    [Export(typeof(IAdvisorService))]
    public class BubbleActionService : ActionServiceBase, IMessageNotifier
    {
        #region constants

        /// <summary>
        /// Assigned to Classification in the constructor.
        /// </summary>
        public const string CLASSIFICATION = "BubbleAction";

        #endregion constants

        #region nested classes

        /// <summary>
        /// A hidden control that routes ExecuteActionInternal onto the thread that created it. It
        /// is built in the service constructor, so that is the thread whose message loop runs the
        /// bubbles.
        /// </summary>
        protected class Marshaler : Control
        {
            private delegate void ExecuteActionDelegate(object sender, ActionDataContainer dataContainer);

            public Marshaler(BubbleActionService context)
            {
                // Creating the control here binds it to the constructing thread, and
                // InvokeRequired is checked against that thread in ExecuteAction.
                base.CreateControl();
                Context = context;
            }

            private BubbleActionService Context { get; set; }

            /// <summary>
            /// Called from another thread, it re-enters itself through Invoke and returns once that
            /// call finishes. On the owning thread it calls straight into the service.
            /// </summary>
            public void ExecuteAction(object sender, ActionDataContainer actionDataContainer)
            {
                if (InvokeRequired)
                {
                    ExecuteActionDelegate call = this.ExecuteAction;
                    // Invoke is synchronous, so the caller blocks until the bubble work is done.
                    // Exceptions do not come back through here because ExecuteActionInternal
                    // catches them.
                    Invoke(call, new object[] { sender, actionDataContainer });
                    call = null;
                    return;
                }

                Context.ExecuteActionInternal(sender, actionDataContainer);
            }
        }

        #endregion nested classes

        #region private member variables

        /// <summary>
        /// Created before anything else in the constructor, so the marshaling thread is the one
        /// constructing the service.
        /// </summary>
        private Marshaler m_marshaler = null;
        /// <summary>
        /// Holds the WindowIdentifier captured for each action header id between the pre- and
        /// post-execution hooks. 20 is only the initial capacity.
        /// </summary>
        private SyncDictionary<Guid, WindowIdentifier> m_wndIDDict = null;

        [Import(typeof(IMessageProvider))]
        private IMessageProvider m_messageProvider = null;
        /// <summary>
        /// One manager per top-window key, so bubbles in separate top windows are tracked and
        /// cleaned up apart.
        /// </summary>
        private Dictionary<string, BubbleActionManager> m_bubbleManagers = new Dictionary<string, BubbleActionManager>();
        #endregion private member variables

        #region events

        /// <summary>
        /// These events are raised by the On* methods further down, each on a local copy of the
        /// delegate.
        /// </summary>
        public event AdvisorMessageHandler AdvisorMessageCanShow;
        public event AdvisorMessageHandler AdvisorMessagePostShow;

        public event AdvisorMessageClickedHandler AdvisorBookingmarkingMessage;
        public event AdvisorMessageClickedHandler AdvisorMessageElementClicked;

        public event AdvisorMessageClosedHandler AdvisorMessageClosed;

        public event AdvisorMessageCollisionEventHandler AdvisorMessageCollisionEvent;

        #endregion events

        #region constructor

        /// <summary>
        /// The helpers get this service as their owner here, but they are only initialized and
        /// started in Initialize.
        /// </summary>
        public BubbleActionService()
        {
            m_marshaler = new Marshaler(this);
            this.Classification = CLASSIFICATION;

            RegisterGetNotificationMessage();

            m_wndIDDict = new SyncDictionary<Guid, WindowIdentifier>(20);

            MessageTrackingSrv = new MessageTrackingService();
            DoNotShowHandler = new DoNotShowAgainHandler(this);
            MessageFrequencyHandler = new MessageFrequencyHandler(this);
            MessageHistoryHandler = new MessageHistoryHandler(this);
        }

        private void RegisterGetNotificationMessage()
        {
            // RegisterWindowMessageW returns the same message id for the same string in every
            // process. The id is kept in a static on ShrinkingForm.
            ShrinkingForm.Win32GetNotificationIconMessage = Win32Internal.RegisterWindowMessageW(AdvisorLGMessages.WM_GET_NOTIFICATION_ICON);
        }
        #endregion constructor

        #region properties

        /// <summary>
        /// The internal setter can swap the whole dictionary. ShutdownAllBubbleManagers works on
        /// whichever dictionary is current.
        /// </summary>
        internal Dictionary<string, BubbleActionManager> BubbleManagers
        {
            get { return m_bubbleManagers; }
            set { m_bubbleManagers = value; }
        }

        public string BubbleMessageBaseHtmlPath { get; set; }

        public IMessageProvider MessageProvider
        {
            get { return m_messageProvider; }
            set { m_messageProvider = value; }
        }

        /// <summary>
        /// These four helpers are set in the constructor and driven through Initialize and
        /// Shutdown.
        /// </summary>
        protected internal MessageTrackingService MessageTrackingSrv { get; set; }
        protected internal DoNotShowAgainHandler DoNotShowHandler { get; set; }
        protected internal MessageFrequencyHandler MessageFrequencyHandler { get; set; }
        protected internal MessageHistoryHandler MessageHistoryHandler { get; set; }
        protected internal AdvisorHistoryView MessageHistoryWindow { get; set; }

        #endregion properties

        #region public methods

        /// <summary>
        /// This method replaces the empty window id's, with equivalent window or control id's, so that
        /// the bubble is always displayed on the right window.
        /// </summary>
        private void FillupWindowIdentifier(BubbleActionData actionData, string windowKey,
                                            string topWindowKey, bool isTopWindow)
        {
            // Example: with HostWindowId empty and IsTopwindow true, HostWindowId becomes the
            // event's WindowId; otherwise it becomes TopWindowId. Values already set are left
            // alone.
            if (string.IsNullOrEmpty(actionData.WndID.HostWindowId))
            {
                if (isTopWindow)
                {
                    actionData.WndID.HostWindowId = windowKey;
                }
                else
                {
                    actionData.WndID.HostWindowId = topWindowKey;
                }
            }

            // An empty ControlId falls back to the host window id chosen above, so both ids are
            // filled afterwards.
            if (string.IsNullOrEmpty(actionData.WndID.ControlId))
            {
                actionData.WndID.ControlId = actionData.WndID.HostWindowId;
            }
        }

        /// <summary>
        /// The pre-execution hook runs on the calling thread before marshaling. The window
        /// identifier is therefore stored before FillupWindowIdentifier changes WndID.
        /// </summary>
        public override void ExecuteAction(object sender, ActionDataContainer dataContainer)
        {
            // OnPostActionExecution later restores the stored values, and it is reached through
            // FirePostActionExecution.
            OnPreActionExecution(dataContainer);

            m_marshaler.ExecuteAction(sender, dataContainer);
        }

        /// <summary>
        /// Runs on the marshaler's thread. It resolves the message path, fills the window ids,
        /// finds or creates the manager for the top window and asks it to show the bubble. Any
        /// exception ends in the catch below, so nothing propagates to ExecuteAction's caller.
        /// </summary>
        protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
        {
            try
            {
                if (MessageProvider == null)
                {
                    throw new BubbleMessageException("The MessageProvider property was not set in order to retrieve the resource for the bubble");
                }

                // The resource is requested as a file-system string. A result that is not a string
                // becomes null through the as-cast instead of throwing.
                var absoluteMessagePath = MessageProvider.GetResource(((BubbleActionData)dataContainer.ActionData).MessagePath, "FileSystem", "String") as
                    string;

                ((BubbleActionData)dataContainer.ActionData).AbsoluteMessagePath = absoluteMessagePath;

                // A direct cast, so an ActionData of another type throws InvalidCastException,
                // which the catch turns into a Failure result.
                BubbleActionData actionData = (BubbleActionData)dataContainer.ActionData;
                WindowActionEventDescription eventMessgae = dataContainer.EventDescription as WindowActionEventDescription;
            
                // An event description of any type other than WindowActionEventDescription also
                // ends up here.
                if (eventMessgae == null)
                {
                    throw new ArgumentNullException(GetType().Name + ": No Event Description when executing action.");
                }

                FillupWindowIdentifier(actionData, eventMessgae.WindowId,
                                       eventMessgae.TopWindowId,
                                       eventMessgae.IsTopwindow);
                // We could have multiple bubbles open in separate windows
                // We need to track this for Cleanup as well as display order
                BubbleActionManager bubbleMgr = null;
                if (actionData != null)
                {
                    // The manager key comes from the window monitor for the top window id. Later
                    // bubbles in the same top window reuse the manager created the first time.
                    var key = eventMessgae.WinMsgMonitor.GetWindowKeyForId(eventMessgae.TopWindowId);
                    if (!string.IsNullOrEmpty(key))
                    {
                        if (!m_bubbleManagers.ContainsKey(key))
                        {
                            bubbleMgr = new BubbleActionManager(key, eventMessgae.TopWindowId, this, eventMessgae.WinMsgMonitor);
                            m_bubbleManagers.Add(key, bubbleMgr);
                        }
                        else
                        {
                            bubbleMgr = m_bubbleManagers[key];
                        }
                        if (bubbleMgr != null)
                        {
                            // Show the bubble
                            bubbleMgr.ShowBubble(dataContainer);
                        }
                        else
                        {
                            throw new BubbleMessageException("Error initializing BubbleActionManager. Could not find bubble manager");
                        }
                    }
                    else
                    {
                        throw new BubbleMessageException(this.GetType().Name + "Top window key is null for Id: " + eventMessgae.TopWindowId);
                    }
                }
                else
                {
                    throw new BubbleMessageException("BubbleActionService tried to execute using incorrect ActionData type.");
                }
            }
            catch (Exception e)
            {
                // Failures are only reported through Result and the trace. The container is still
                // returned to the caller normally.
                dataContainer.Result = ActionResult.Failure;
                AdvisorTraceSource.Instance.TraceException(e.Message);
            }
        }

        /// <summary>
        /// The identifier is stored only for non-manual invocations, and only when the header id is
        /// not already present. A second action with the same id keeps the first stored identifier.
        /// </summary>
        protected override void OnPreActionExecution(ActionDataContainer adc)
        {
            BubbleActionData actionData = GetBubbleActionData(adc);

            if (!adc.ManualInvoke)
            {
                bool exists = m_wndIDDict.ContainsKey(adc.Header.Id);

                // Dictionary does not allow null keys so we should always save one!
                if (!exists)
                {
                    // Built from WndID before ExecuteActionInternal fills its empty ids, so the
                    // later restore brings back the pre-execution values.
                    WindowIdentifier identifier = new WindowIdentifier(actionData.WndID);

                    m_wndIDDict.Add(adc.Header.Id, identifier);
                }
            }

            base.OnPreActionExecution(adc);
        }

        protected override void OnPostActionExecution(ActionDataContainer adc)
        {
            // The base hook runs first, then the ids are restored, and OnActionExecuted comes
            // last, so listeners see the restored window ids.
            base.OnPostActionExecution(adc);

            if (!adc.ManualInvoke)
            {
                bool OK = m_wndIDDict.ContainsKey(adc.Header.Id);

                // See if we can find the sender parent value to return
                // This helps us when we do things like open a new bubble
                // and need to get the parent ID.
                if (OK)
                {
                    // Writing the stored host and control ids back returns the container's window
                    // ids to the values captured at pre-execution.
                    WindowIdentifier oldIdentifier = m_wndIDDict[adc.Header.Id];

                    BubbleActionData actionData = GetBubbleActionData(adc);
                    actionData.WndID.HostWindowId = oldIdentifier.HostWindowId;
                    actionData.WndID.ControlId = oldIdentifier.ControlId;

                    // remove the item once it is done executing
                    m_wndIDDict.Remove(adc.Header.Id);
                }
                else
                {
                    // not the end of the world, but something to keep track of
                    string message = string.Format("Could not locate WindowIdentifier for ADC:'{0}'.  " +
                                                   "Another rule may have an ADC with the same key or the same rule got fired in two different windows",
                                                   adc.Header.Id);

                    // A missing entry is only traced, and OnActionExecuted is still raised below.
                    AdvisorTraceSource.Instance.TraceWarning(message);
                }
            }

           adc.OnActionExecuted();
        }
        #endregion public methods

        #region private methods

        /// <summary>
        /// The as-cast returns null when ActionData is not a BubbleActionData.
        /// </summary>
        private BubbleActionData GetBubbleActionData(ActionDataContainer dataContainer)
        {
            BubbleActionData actionData = dataContainer.ActionData as BubbleActionData;
            return actionData;
        }

        /// <summary>
        /// Always returns a one-element array. The entry is either the bundled provider beside this
        /// assembly or the assembly named in the System/MessageProviderFilePath setting.
        /// </summary>
        private FileInfo[] PopulateMessageProvider()
        {
            List<FileInfo> files = new List<FileInfo>();
            // A missing setting, or one that is not an AssemblySetting, gives null and selects the
            // bundled provider.
            AssemblySetting extension = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "MessageProviderFilePath") as AssemblySetting;
            AdvisorTraceSource.Instance.TraceDebug("Trying to load MessageProvider");
            
            if (extension == null)
            {
                // if there is no message provider specified, we use ours
                AdvisorTraceSource.Instance.TraceDebug("No MessageProvider in configuration. Defaulting to included MessageProvider.");
                files.Add(GetOurMessageProviderLocation());
            }
            else
            {
                string strAssemblyLocation = extension.AssemblyPath;
                string strAssemblyName = extension.AssemblyName;

                if (string.IsNullOrEmpty(strAssemblyLocation))
                {
                    // get the folder our assembly is in
                    var loc = Assembly.GetExecutingAssembly().Location;
                    // Example: an empty AssemblyPath with AssemblyName "Provider.dll" resolves to
                    // Provider.dll in this assembly's folder.
                    strAssemblyLocation = Path.GetDirectoryName(loc);
                }

                // combine our directory with our assembly name
                var path = Path.Combine(Path.GetFullPath(strAssemblyLocation),
                                        strAssemblyName);

                files.Add(new FileInfo(path));
                AdvisorTraceSource.Instance.TraceInfo("Added Message Provider (" + strAssemblyName + ") from configuration to MessageService.");
            }

            return files.ToArray();
        }

        private FileInfo GetOurMessageProviderLocation()
        {
            // get our assembly location
            string loc = Assembly.GetExecutingAssembly().Location;

            // get the folder our assembly is in
            string folder = Path.GetDirectoryName(loc);
            // The bundled provider is expected in the same folder as the executing assembly.
            string assemblyLoc = Path.Combine(folder, "MelmeNex.MessageProviders.dll");
            return new FileInfo(assemblyLoc);
        }
        #endregion private methods

        #region overridden methods

        /// <summary>
        /// The files returned here are the extension assemblies the base class uses when composing
        /// extensions.
        /// </summary>
        protected override FileInfo[] GetAssemblyExtensions()
        {

            return PopulateMessageProvider();
        }

        /// <summary>
        /// Only logs the result. With no provider found, every later ExecuteActionInternal call
        /// fails with a BubbleMessageException.
        /// </summary>
        protected override void PostComposeExtensions()
        {
            if (m_messageProvider != null)
            {
                AdvisorTraceSource.Instance.TraceInfo("Found MessageProvider -> " + m_messageProvider.GetType().Name);
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("No MessageProvider found.");
            }
        }
      

        protected void OnAdvisorMessageElementClicked(AdvisorMessageClickedEventArgs e)
        {
            // Copying the delegate first means a subscriber leaving between the null check and the
            // call cannot cause a null invocation.
            AdvisorMessageClickedHandler handler = AdvisorMessageElementClicked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void OnAdvisorMessageClosed(AdvisorMessageCloseEventArgs e)
        {
            AdvisorMessageClosedHandler handler = AdvisorMessageClosed;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void OnBookmarkingMessage(AdvisorMessageClickedEventArgs e)
        {
            AdvisorMessageClickedHandler handler = AdvisorBookingmarkingMessage;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void OnAdvisorMessagePostShow(AdvisorEventArgs e)
        {
            AdvisorMessageHandler handler = AdvisorMessagePostShow;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The dismiss is tracked with the id of the element that caused the close, before client
        /// applications are notified.
        /// </summary>
        internal void DoAdvisorMessageClosed(AdvisorMessageCloseEventArgs e)
        {
            MessageTrackingSrv.SavePepTracking(e.ActionDataContainer,
                string.Empty, PEPSourceType.Message,
                PEPActionType.Dismiss, e.ElemCausingCloseTrackingId);

            //Notify client applications that the Message has been closed.
            OnAdvisorMessageClosed(e);

        }


        /// <summary>
        /// The click event is raised in every case, but tracking is skipped for special commands
        /// and for clicks coming from history.
        /// </summary>
        internal void DoAdvisorMessageElementClicked(AdvisorMessageClickedEventArgs e)
        {

            //Will track these two if it is NOT from special commands and not from history.
            if ((!e.IsProcessingCommand) && (!e.FromHistory))
            {
                MessageTrackingSrv.SavePepTracking(e.ActionDataContainer,
                    e.ClassName, PEPSourceType.Message,
                    PEPActionType.Dismiss, e.ID);

            }
            OnAdvisorMessageElementClicked(e);

        }

        /// <summary>
        /// A bookmark is tracked as a Dismiss with the element's class name and id, and then the
        /// bookmarking event is raised.
        /// </summary>
        internal void DoBookmarkingMessage(object sender, AdvisorMessageClickedEventArgs e)
        {
            MessageTrackingSrv.SavePepTracking(e.ActionDataContainer,
                e.ClassName, PEPSourceType.Message,
                PEPActionType.Dismiss, e.ID);

            OnBookmarkingMessage(e);
        }

        /// <summary>
        /// The output variable is set and the show is tracked as Invoke before the event is raised,
        /// so handlers see the updated variable.
        /// </summary>
        internal void DoAdvisorMessagePostShow(object sender, AdvisorEventArgs e)
        {
            SetOutputVariable(e.ActionDataContainer);

            MessageTrackingSrv.SavePepTracking(e.ActionDataContainer,
               string.Empty, PEPSourceType.Message,
               PEPActionType.Invoke, string.Empty);
            OnAdvisorMessagePostShow(e);
        }

        /// <summary>
        /// Sets nothing when ActionData is not a BubbleActionData or has no MessageDisplayLimit.
        /// </summary>
        private void SetOutputVariable(ActionDataContainer actionDataContainer)
        {
            var actionData = actionDataContainer.ActionData as BubbleActionData;
            var messageDisplayLimit = actionData.MessageDisplayLimit;
            if (messageDisplayLimit != null)
            {
                // Example: with DisplayLimit 3 the target is 2. If the current user's display
                // count for this MessageID is 2, the flag variable is set to true; any other count
                // sets it to false.
                var displayLimit = messageDisplayLimit.DisplayLimit - 1;
               
                bool showingMaxNumbers = (displayLimit == MessageHistoryHandler.GetMessageDisplayCountForCurrentUser(actionData.MessageID));
                // The boolean is stored under the name given by MaxLimitReachedFlag, replacing any
                // earlier value with that name.
                actionDataContainer.ExpressionVariables[messageDisplayLimit.MaxLimitReachedFlag] = new RuleVariable() { Value = showingMaxNumbers, VariableType = RuleVariableType.BOOLEAN };
            }
        }

        internal void OnAdvisorMessageCanShow(object sender, AdvisorEventArgs e)
        {
            AdvisorMessageHandler handler = AdvisorMessageCanShow;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Unlike the other raisers, this one is virtual and passes the original sender on instead
        /// of this service.
        /// </summary>
        internal virtual void OnAdvisorMessageCollisionEvent(object sender, AdvisorMessageCollisionEventArgs e)
        {
            AdvisorMessageCollisionEventHandler handler = AdvisorMessageCollisionEvent;
            if (handler != null)
            {
                handler(sender, e);
            }

        }

        /// <summary>
        /// Gives internal callers access to the protected post-execution hook, which restores the
        /// window ids and raises OnActionExecuted.
        /// </summary>
        internal void FirePostActionExecution(ActionDataContainer dataContainer)
        {
            OnPostActionExecution(dataContainer);
        }

        #endregion overridden

        #region AdvisorComponentBase Members

        /// <summary>
        /// Each helper is initialized and then started before the base initialization runs.
        /// </summary>
        public override void Initialize(AdvisorSystem AdvSystem)
        {            
            AdvisorTraceSource.Instance.TraceDebug("Initializing the MessageService");

            this.MessageTrackingSrv.Initialize(AdvSystem);
            this.MessageTrackingSrv.Start();

            this.DoNotShowHandler.Initialize(AdvSystem);
            this.DoNotShowHandler.Start();

            this.MessageFrequencyHandler.Initialize(AdvSystem);
            this.MessageFrequencyHandler.Start();

            this.MessageHistoryHandler.Initialize(AdvSystem);
            this.MessageHistoryHandler.Start();            
            
            base.Initialize(AdvSystem);
        }

        /// <summary>
        /// The do-not-show, frequency and history handlers are shut down, and the history view is
        /// closed. The bubble managers are cleaned up before the base shutdown.
        /// </summary>
        public override void Shutdown(AdvisorSystem System)
        {
            AdvisorTraceSource.Instance.TraceDebug("Shutdown MessageService");

            this.DoNotShowHandler.Shutdown(System);
            this.MessageFrequencyHandler.Shutdown(System);
            this.MessageHistoryHandler.Shutdown(System);
            AdvisorHistoryView.CloseHistory();

            ShutdownAllBubbleManagers();
            base.Shutdown(System);
        }

        /// <summary>
        /// After clearing, the next executed action creates new managers as needed.
        /// </summary>
        public void ShutdownAllBubbleManagers()
        {
            foreach (BubbleActionManager bubbleManager in m_bubbleManagers.Values)
            {
                bubbleManager.Cleanup();
            }

            m_bubbleManagers.Clear();
        }


        /// <summary>
        /// Only moves the state from Initialized to Running. In any other state it returns false
        /// and leaves the state unchanged.
        /// </summary>
        public override bool Start()
        {
            if (CurrentState == State.Initialized)
            {
                CurrentState = State.Running;
                return true;
            }

            return false;
        }

        #endregion AdvisorComponentBase Members

        #region IMessageNotifier Members

        /// <summary>
        /// The IMessageNotifier members below forward to the helper handlers or to the static
        /// AdvisorHistoryView and keep no state of their own.
        /// </summary>
        public void ResetDonotShowAgain()
        {
            DoNotShowHandler.ResetDoNotShowAgain(Guid.Empty);
        }
        
        public void ChangeMessageFrequency(string Category,double MessageFrequency, bool IsBlocked)
        {
            MessageFrequencyHandler.ChangeMessageFrequency(Category, MessageFrequency, IsBlocked);
        }

        public void DisplayMessageHistory()
        {
            AdvisorHistoryView.Display(this);
        }

        public void DisplayMessageHistory(int x,int y)
        {
            AdvisorHistoryView.Display(this,x,y);
        }
        public bool IsMessageHistoryOpen()
        {
            return AdvisorHistoryView.IsOpen();
        }

        public void CloseMessageHistory()
        {
            AdvisorHistoryView.CloseHistory();
        }

        public double GetMessageFrequency(string Category)
        {
            return MessageFrequencyHandler.GetMessageFrequency(Category);
        }
        public bool GetMessageIsBlocked(string Category)
        {
            return MessageFrequencyHandler.GetMessageIsBlocked(Category);
        }

        #endregion IMessageNotifier Members

        /// <summary>
        /// A string is deserialized as BubbleActionData, and any other object is as-cast. A null
        /// result either way, for example from an unrelated object type, throws ArgumentException.
        /// </summary>
        public override IServiceData PrepareActionData(object actionData)
        {
            BubbleActionData bubbleActionData = null;

            if (actionData is string)
            {
                bubbleActionData = (BubbleActionData)this.DeserializeActionData(actionData as string, typeof(BubbleActionData));
            }
            else
            {
                bubbleActionData = actionData as BubbleActionData;
            }

            if (bubbleActionData == null)
            {
                string message = "actionData parameter should be a valid BubbleActionData object";
                throw new ArgumentException(message);
            }

            return bubbleActionData;
        }

        /// <summary>
        /// The serializer is built for the object's runtime type, so the XML root follows that
        /// type. Exceptions are rethrown with their original stack.
        /// </summary>
        public override void SerializeActionData(XmlWriter writer, object actionData)
        {          
           if (actionData == null)
            {
                throw new ArgumentNullException("The actionData parameter must not be null.");
            }
            try
            {
                    XmlSerializer serializer = new XmlSerializer(actionData.GetType());
                    serializer.Serialize(writer, actionData);
            }
             catch (Exception)
            {
                throw;
            }
        }
    }
}
