namespace MelmeNex.Old.UI
{
    using System;
    using System.Collections.Generic;
    using Common;
    using Interfaces;
    using Utilities;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Windows.Forms;

    /// <summary>
    /// This Bubble Action Service class which implements interface function that accepts manual action call
    /// and routes the invokation thru Marshaller to internal implementation. 
    /// </summary>
    public class BubbleActionService : ActionServiceBase, IActionService, IDataSerializable
    {
        #region Public 

        /// <summary>
        /// Win32 code to register a message to get the NotificationIcon.
        /// </summary>
        public static IntPtr Win32GetNotificationIconMessage;

        #endregion Public

        #region Members

        /// <summary>
        /// Handles WinProc messaging for the service which allows for manual invocation of the action.
        /// </summary>
        Marshaler m_marshaler;

        /// <summary>
        /// One manager per top-level window handle; entries are added on first bubble for that
        /// window and only removed all at once in Shutdown.
        /// </summary>
        Dictionary<IntPtr, BubbleActionManager> m_bubbleManagers = new Dictionary<IntPtr, BubbleActionManager>();

        /// <summary>
        /// Cache for ADC to WndID mapping.  We need WindowIdentification object of the window where the 
        /// action is actually done
        /// </summary>
        SyncDictionary<Guid, Interfaces.WindowIdentifier> m_wndIDDict;

        /// <summary>
        /// Notifies that the AdvisorMessageWindow is ready to be shown
        /// </summary>
        public event AdvisorMessageHandler AdvisorMessageCanShow;

        /// <summary>
        /// Manager confirming that the AdvisorMessageWindow will be able to properly show when ready
        /// </summary>
        public event AdvisorMessageHandler AdvisorMessagePostShow;

        /// <summary>
        /// Manager notifying that the AdvisorMessageWindow finished saving the AdvisorMessage in the database
        /// </summary>
        public event AdvisorMessageHandler AdvisorMessageSaved;
        
        /// <summary>
        /// Manager notifying that the AdvisorMessageWindow link clicked
        /// </summary>
        public event AdvisorMessageClickedHandler AdvisorMessageLinkClicked;

        /// <summary>
        /// Manager notifying that the AdvisorMessageWindow action clicked
        /// </summary>
        public event AdvisorMessageClickedHandler AdvisorMessageActionClicked;

        /// <summary>
        /// Manager notifying that the AdvisorMessageWindow state clicked
        /// </summary>
        public event AdvisorMessageClickedHandler AdvisorMessageStateClicked;

        /// <summary>
        /// Message to Know when the user manually closes a AdvisorMessage
        /// </summary>
        public event AdvisorMessageClosedHandler AdvisorMessageClosed;

        /// <summary>
        /// Event used with the current BubbleManager to check for message collisions and compute their new location
        /// </summary>        
        public event AdvisorMessageCollisionEventHandler AdvisorMessageCollisionEvent;
        
       
        #endregion Members

        #region Constructor

        /// <summary>
        /// Private so the single instance in s_instance is the only one; the constructor registers
        /// the window message and builds the marshaling control on the thread that first touches
        /// the class.
        /// </summary>
        BubbleActionService()
        {
            m_marshaler = new Marshaler(this);
            this.Classification = "BubbleAction";
            this.RegisterGetNotificationMessage();
            // Capacity 20 is only the initial size; the dictionary grows past it.
            m_wndIDDict = new SyncDictionary<Guid, WindowIdentifier>(20);
        }

        /// <summary>
        /// Registers the custom windows message used to get the notification icon.
        /// </summary>
        private void RegisterGetNotificationMessage()
        {
            // The static field is overwritten each time an instance is built; with the singleton
            // this happens once.
            Win32GetNotificationIconMessage = Win32.RegisterWindowMessageW(AdvisorLGMessages.WM_GET_NOTIFICATION_ICON);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the one and only instance of this class.
        /// </summary>
        public static BubbleActionService Instance
        {
            get
            {
                return s_instance;
            }
        }

        internal Dictionary<IntPtr, BubbleActionManager> BubbleManagers
        {
            get
            {
                return m_bubbleManagers;
            }

            set
            {
                m_bubbleManagers = value;
            }
        }

        /// <summary>
        /// Gets/Sets the base path that message paths are combined with
        /// </summary>
        public string BubbleMessageBaseHtmlPath
        {
            get;
            set;
        }

        #endregion Properties

        #region Public Functions

        /// <summary>
        /// Fill up the WindowIdentifier from the FieldWindowIdentification
        /// </summary>
        /// <param name="actionData"></param>
        /// <param name="element"></param>
        private void FillupWindowIdentifier(BubbleActionData actionData, IWindowIdentification element)
        {
            // Only empty parts are filled, so identifiers already set in the action data take
            // precedence over those of the triggering element.
            if (String.IsNullOrEmpty(actionData.WndID.HostWindowId))
            {
                actionData.WndID.HostWindowId = element.TopWindowIdentification.WindowIdentifier;
            }
            if (String.IsNullOrEmpty(actionData.WndID.ControlId))
            {
                actionData.WndID.ControlId = element.WindowIdentifier;
            }
        }

        /// <summary>
        /// Executes the resolved action with given data
        /// </summary>
        /// <param name="dataContainer"></param>
        public override void ExecuteAction(object sender, ActionDataContainer dataContainer)
        {
            // The base class call is made first because preparing the ADC changes the data,
            // and the base class call saves the data.
            OnPreActionExecution(dataContainer);

            // Routes through the marshaling control so ExecuteActionInternal runs on the thread
            // that created it, whatever thread raised the action.
            m_marshaler.ExecuteAction(sender, dataContainer);
        }

        /// <summary>
        /// Implements the action on the window.  Call must be on the 
        /// main AOF Win32 UI thread.
        /// </summary>
        /// <param name="actionData">Action</param>
        protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
        {
            try
            {
                // Prep
                ((BubbleActionData)dataContainer.ActionData).AbsoluteMessagePath = Path.Combine(this.BubbleMessageBaseHtmlPath, ((BubbleActionData)dataContainer.ActionData).MessagePath);

                BubbleActionData actionData = (BubbleActionData)dataContainer.ActionData;

                // Must follow the cast and precede the element swap below, because it reads the
                // field element's own identifier as the control id.
                this.FillupWindowIdentifier(actionData, dataContainer.Element);

                // Main
                BubbleActionManager bubbleManager = null;
                if (actionData != null)
                {
                    if (dataContainer.Element is IFieldWindowIdentification)
                    {
                        // A field element is replaced by its top-level window so the manager is
                        // keyed by the top-level handle, not the control's.
                        dataContainer.Element = (dataContainer.Element as IFieldWindowIdentification).TopWindowIdentification;
                    }

                    ITopLevelWindowIdentification topLevel = dataContainer.Element as ITopLevelWindowIdentification;

                    if (topLevel != null)
                    {
                        IntPtr topLevelHandle = topLevel.WindowHandle;

                        // Not synchronized; safe only because this runs on the marshaling
                        // control's thread.
                        if (!m_bubbleManagers.ContainsKey(topLevelHandle))
                        {
                            // Initialize the form
                            bubbleManager = new BubbleActionManager(topLevelHandle);

                            m_bubbleManagers.Add(topLevelHandle, bubbleManager);
                        }
                        else
                        {
                            bubbleManager = m_bubbleManagers[topLevelHandle];
                        }
                        // Main Part
                        if (bubbleManager != null)
                        {
                            bubbleManager.ShowBubble(dataContainer);
                        }
                        else
                        {
                            throw new BubbleMessageException("Error initializing BubbleActionManager.  Could not display bubble.");
                        }
                    }
                    else
                    {
                        throw new BubbleMessageException("Parent window identification is null");
                    }
                }
                else
                {
                    throw new BubbleMessageException("BubbleActionService tried to execute using incorrect ActionData type.");
                }
            }
            catch (BubbleMessageException)
            {
                // Display failures are swallowed; only a voting action reports ConditionNotMet so
                // the rule does not count as satisfied.
                if (dataContainer.Header.IsExecutionVoter)
                {
                    dataContainer.Result = ActionResult.ConditionNotMet;
                }
            }
        }
        #endregion Public Functions

        #region Protected Functions

        /// <summary>
        /// PreActionExecution. Overriden from the base class
        /// </summary>
        /// <param name="adc"></param>
        protected override void OnPreActionExecution(ActionDataContainer adc)
        {
            BubbleActionData actionData = this.GetBubbleActionData(adc);

            // Manually invoked actions skip the cache, so their identifiers are never restored
            // afterward.
            if (!adc.ManualInvoke)
            {
                // The first identifier stored for an Id wins; a second firing with the same Id
                // before post-execution reuses the earlier window.
                if (!m_wndIDDict.ContainsKey(adc.Header.Id))
                {
                    // A copy is stored because ExecuteActionInternal fills in WndID on the live
                    // object; this snapshot restores the pre-execution values later.
                    WindowIdentifier windowIdentifier = new WindowIdentifier(actionData.WndID);
                    m_wndIDDict.Add(adc.Header.Id, windowIdentifier);
                }
            }

            // Called last so the base class sees data after the identifier snapshot is taken.
            base.OnPreActionExecution(adc);
        }

        /// <summary>
        /// PostActionExecution. Overriden from the base class.
        /// </summary>
        /// <param name="adc"></param>
        protected override void OnPostActionExecution(ActionDataContainer adc)
        {
            base.OnPostActionExecution(adc);

            if (!adc.ManualInvoke)
            {
                if (m_wndIDDict.ContainsKey(adc.Header.Id))
                {
                    WindowIdentifier windowIdentifier = m_wndIDDict[adc.Header.Id];
                    BubbleActionData bubbleActionData = this.GetBubbleActionData(adc);

                    // Restores the identifiers captured before execution, undoing what
                    // FillupWindowIdentifier wrote, so saved rule data stays window-independent.
                    bubbleActionData.WndID.HostWindowId  = windowIdentifier.HostWindowId;
                    bubbleActionData.WndID.ControlId = windowIdentifier.ControlId;

                    // Removed so the same Id can be cached again on the next firing.
                    m_wndIDDict.Remove(adc.Header.Id);
                }
                else
                {
                    string errMessage = string.Format("Could not locate WindowIdentifier for ADC:'{0}'.  Another rule may have an ADC with the same key or the same rule got fired in two different windows", adc.Header.Id);

                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Warning, errMessage);
                }
            }
        }

        /// <summary>
        /// Get the BubbleActionData
        /// </summary>
        /// <param name="dataContainer"></param>
        /// <returns></returns>
        private BubbleActionData GetBubbleActionData(ActionDataContainer dataContainer)
        {
            // Returns null for any other data type; callers here dereference the result without
            // checking.
            BubbleActionData actionData = (dataContainer.ActionData) as BubbleActionData;

            return actionData;
        }

        /// <summary>
        /// Notify action closed. AdvisorMessage instance can use it
        /// </summary>
        /// <param name="e"></param>
        internal void OnAdvisorMessageClosed(AdvisorMessageCloseEventArgs e)
        {
            if (AdvisorMessageClosed != null)
            {
                AdvisorMessageClosed(this, e);
            }
        }

        /// <summary>
        /// Notify link clicked. AdvisorMessage instance can use it
        /// </summary>
        /// <param name="e"></param>
        internal void OnAdvisorMessageLinkClicked(AdvisorMessageClickedEventArgs e)
        {
            if (AdvisorMessageLinkClicked != null)
            {
                AdvisorMessageLinkClicked(this, e);
            }
        }

        /// <summary>
        /// Notify action button clicked. AdvisorMessage instance can use it
        /// </summary>
        /// <param name="e"></param>
        internal void OnAdvisorMessageActionClicked(AdvisorMessageClickedEventArgs e)
        {
            if (AdvisorMessageActionClicked != null)
            {
                AdvisorMessageActionClicked(this, e);
            }
        }

        /// <summary>
        /// Notify state clicked. AdvisorMessage instance can use it
        /// </summary>
        /// <param name="e"></param>
        internal void OnAdvisorMessageStateClicked(AdvisorMessageClickedEventArgs e)
        {
            if (AdvisorMessageStateClicked != null)
            {
                AdvisorMessageStateClicked(this, e);
            }
        }

        /// <summary>
        /// Notify message saved, AdvisorMessage instance can use it
        /// </summary>
        /// <param name="sender">message wthat's saving</param>
        /// <param name="e"></param>
        internal void OnMessageSaved(object sender, AdvisorEventArgs e)
        {
            if (AdvisorMessageSaved != null)
            {
                AdvisorMessageSaved(this, e);
            }
        }

        /// <summary>
        /// Notify that the AdvisorMessageWindow is ready to be shown
        /// </summary>
        /// <param name="sender">the message</param>
        internal void OnAdvisorMessageCanShow(object sender, AdvisorEventArgs e)
        {
            if (AdvisorMessageCanShow != null)
            {
                AdvisorMessageCanShow(this, e);
            }
        }

        /// <summary>
        /// Notify that the message finished loading being completly loaded and functionnal
        /// </summary>
        /// <param name="sender">the message</param>
        internal void OnAdvisorMessagePostShow(object sender, AdvisorEventArgs e)
        {
            if (AdvisorMessagePostShow != null)
            {
                AdvisorMessagePostShow(this, e);
            }
        }

        /// <summary>
        /// Notify that a collision was detected between 2 messages
        /// </summary>
        /// <param name="sender">advisor2 message that collided with another advisor2 message</param>
        internal virtual void OnAdvisorMessageCollisionEvent(object sender, AdvisorMessageCollisionEventArgs e)
        {
            if (AdvisorMessageCollisionEvent != null)
            {
                // Unlike the other notifications, this passes the original sender so handlers can
                // tell which message collided.
                AdvisorMessageCollisionEvent(sender, e);
            }
        }

        /// <summary>
        /// Runs the post action execution for the given container
        /// </summary>
        /// <param name="dataContainer"></param>
        internal void FirePostActionExecution(ActionDataContainer dataContainer)
        {
            // Lets managers trigger post-execution, which is otherwise protected, once a bubble
            // finishes.
            OnPostActionExecution(dataContainer);
        }

        #endregion Protected Functions

        #region Implements ActionServiceBase Abstract Methods

        /// <summary>
        /// Shuts the service down.
        /// </summary>
        public override void Shutdown()
        {
            // Each manager is cleaned up before the map is emptied; bubbles shown afterward create
            // new managers.
            foreach (BubbleActionManager manager in m_bubbleManagers.Values)
            {
                manager.Cleanup();
            }

            m_bubbleManagers.Clear();
        }

        /// <summary>
        /// A private class to enable manual invocation of the action. It basically
        /// passes invocation thru to internal implementation synchronously thru 
        /// native WinProc callback.
        /// </summary>
        protected class Marshaler : Control
        {
            private delegate void ExecuteActionDelegate(object sender, ActionDataContainer dataContainer);

            public Marshaler(BubbleActionService context)
            {
                // Forces the handle onto the constructing thread; InvokeRequired and Invoke depend
                // on that handle existing.
                this.CreateControl();
                Context = context;
            }

            private BubbleActionService Context
            {
                get;
                set;
            }

            public void ExecuteAction(object sender, ActionDataContainer actionDataContainer)
            {
                if (InvokeRequired)
                {
                    ExecuteActionDelegate executeActionDelegate = new ExecuteActionDelegate(ExecuteAction);
                    // Invoke blocks until the UI thread finishes, so the call stays synchronous
                    // for the caller.
                    Invoke(executeActionDelegate, new object[] { sender, actionDataContainer });
                    return;
                }

                Context.ExecuteActionInternal(sender, actionDataContainer);
            }
        }

        #endregion Implements ActionServiceBase Abstract Methods

        #region IDataSeriazable Implementations
        /// <summary>
        /// Builds the BubbleActionData from a serialized XML string or an existing object.
        /// </summary>
        /// <param name="actionData">Serialized data (XML string) or a BubbleActionData object.</param>
        public override IActionData PrepareActionData(object actionData)
        {
            BubbleActionData datapack = null;
            if (actionData is string)
            {

                // A string is always treated as XML; malformed XML or a version mismatch throws
                // from deserialization.
                datapack = (BubbleActionData)DeserializeActionData(actionData as string, typeof(BubbleActionData));
            }
            else
            {
                datapack = actionData as BubbleActionData;
            }

            if (datapack == null)
            {
                string msg = "actionData parameter should be a valid BubbleActionData object";
                // Reached for null input or any object that is not BubbleActionData.
                throw new System.ArgumentException(msg);
            }

            return datapack;
        }

        /// <summary>
        /// Serializes the action data to the given writer.
        /// </summary>
        public override void SerializeActionData(XmlWriter writer, object actionData)
        {
            if (actionData == null)
            {
                throw new ArgumentNullException("The actionData parameter must not be null.");
            }

            try
            {
                // Serializes with the runtime type, so a derived type writes its own extra
                // members.
                XmlSerializer xs = new XmlSerializer(actionData.GetType());
                xs.Serialize(writer, actionData);
            }
            catch(Exception )
            {                
                throw ;
            }                        
        }

        /// <summary>
        /// Initialized with the type, so the constructor's window control is created on whichever
        /// thread first uses the class.
        /// </summary>
        private static readonly BubbleActionService s_instance = new BubbleActionService();
        #endregion IDataSeriazable Implementations
    }
}
