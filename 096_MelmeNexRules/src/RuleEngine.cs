using System;
using System.Collections.Generic;
using System.Linq;
using MelmeNex.Core;
using MelmeNex.Core.MsgMonitorTypes;
using MelmeNex.Data;
using MelmeNex.Shared;
using MelmeNex.Shared.Configuration;
using MelmeNex.Shared.Logging;
using MelmeNex.Rules;

namespace MelmeNex.Rules
{
    /// <summary>
    /// Engine that queues monitor events and evaluates them against the current RuleStore. Loading,
    /// dynamic swaps and evaluation share one ordered concurrency manager, so they run one after
    /// another.
    /// </summary>
    public class RuleEngine : AdvisorComponentBase, IAdvisorEngine
    {
        private static Type ms_FocusEventArgsType = typeof(FocusWindowEventArgs);
        private static Type ms_UsageEventArgsType = typeof(UsageEventArgs);
        private static Type ms_ValueChangedEventArgsType = typeof(ValueChangedEventArgs);
        private static Type ms_CreateEventArgsType = typeof(CreateWindowEventArgs);
        private static Type ms_CellValueChangedEventArgsType = typeof(CellValueChangedEventArgs);
        private static Type ms_WindowSignalEventArgsType = typeof(WindowSignalEventArgs);
        private static Type ms_UIElementInvokedEventArgsType = typeof(UIElementInvokedEventArgs);
        private static Type ms_FrequencyExpressionEventArgsType = typeof(FrequencyExpression);

        public enum RuleStoreLoadingState { NotSet, RuleStoreLoading, RuleStoreLoadComplete };

        private EngineEventArgs m_engineEventArgs;

        protected ApplicationEventThreadMgr ThreadMgr = new ApplicationEventThreadMgr();
        protected object _engineLock = new object();

        /// <summary>
        /// The queue name includes the creation time, which lets the queue of each engine instance
        /// be told apart in traces.
        /// </summary>
        private MsgQue m_msgQueue = new MsgQue("RuleEngine#" + DateTime.Now.ToString());
        OrderedConcurrencyMgr m_concurrencyMgr = ApplicationEventThreadMgr.GetSingleOrderedConcurrencyManagementObject();

        public event EngineNotReadyHandler EngineNotReady;
        public RuleEngine()
        {
            m_engineEventArgs = new EngineEventArgs(this);

            // Create the initial RuleStore and the persistence object
            RuleStoreBeingProcessed = new RuleStore();

            // Load the usage records
            RuleStoreBeingProcessed.LoadUsageData(new List<UsageRecord>());
        }

        #region IEngine Members

        public override void Initialize(AdvisorSystem AdvSystem)
        {
            try
            {
                AdvisorTraceSource.Instance.TraceInfo(this.GetType().Name + ": Initializing rule engine");
                // The database is prepared before the monitor is attached. Any failure here is
                // only traced, so the state stays as it was and Start will not run.
                MelmeNex.Data.DefaultDataProvider.InitializeDB();
                AttachApplicationMonitor(AdvSystem);
                CurrentState = State.Initialized;
                RegisterRuleServices();
                RegisterOurselvesToServices(AdvSystem);
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceError(this.GetType().Name + ": Did not properly initialize:\r\n" + e.ToString());
            }
        }

        public override void Shutdown(AdvisorSystem AdvSystem)
        {
            try
            {
                // The monitor is detached before Stop, so no new events are queued while the queue
                // is being cleared and usage is being saved.
                DetachApplicationMonitor(AdvSystem.SystemAppMonitor);
                Stop();
                AdvisorTraceSource.Instance.TraceInfo(this.GetType().Name + ": Shutdown rule engine");
                CurrentState = State.Shutdown;
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceError(this.GetType().Name + ": Did not properly shutdown:\r\n" + e.ToString());
            }
        }

        public override bool Start()
        {
            return Start(forceNewRuleStore: true);
        }

        internal bool Start(bool forceNewRuleStore)
        {
            if (CurrentState == State.Initialized)
            {
                AdvisorTraceSource.Instance.TraceInfo(this.GetType().Name + ": Starting rule engine. Getting configuration info.");
                // Only the default data provider is supported. A setting of assembly type stops
                // Start with an exception before any state changes.
                if (AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "DataProviderFilePath") is AssemblySetting)
                {
                    // Currently not expecting a non-Default provider.
                    throw new NotImplementedException("In start of rule engine, trying to use non-default data provider");
                }
                else
                {
                    try
                    {
                        AdvisorTraceSource.Instance.TraceDebug(this.GetType().Name + ": Using default data adapter");
                        SqlAdapter = DefaultDataProvider.DataAdapter;
                    }
                    catch (DatabaseVersionException e)
                    {
                        AdvisorTraceSource.Instance.TraceDebug("Advisor Rule engine cannot start because the database version is not recognized. Excetion: " + e.Message);
                    }
                    catch(Exception e)
                    {
                        AdvisorTraceSource.Instance.TraceDebug("Advisor Rule engine cannot start because of the following excetion: " + e.Message);
                    }
                }

                // A failed adapter lookup is only traced above. This check turns it into an
                // exception, so the engine stays Initialized.
                if (SqlAdapter == null)
                {
                    throw new InvalidOperationException("No data adapter available for " + this.GetType().Name);
                }

                // Load the Rule store. Flush it first if so desired.
                if (forceNewRuleStore)
                {
                    RuleStoreBeingProcessed = new RuleStore();
                }
                // Loading runs on the ordered thread, so Start returns and the state becomes
                // Running before any rules are available. RuleStoreCurrentState tracks that gap.
                LoadRulesAndRelatedDataAsync(forceNewRuleStore);

                CurrentState = State.Running;
            }
            else
            {
                AdvisorTraceSource.Instance.TraceInfo("Rule engine: not currently in a state to start. State: " + CurrentState);
            }

            return true;
        }

        public override bool Stop()
        {
            if (CurrentState == State.Running)
            {
                // Listeners are told first, so they stop relying on the engine before the queue
                // and running work are torn down.
                OnEngineNotReady(m_engineEventArgs);

                AdvisorTraceSource.Instance.TraceInfo(this.GetType().Name + ": Stopping rule engine");

                // Clear out any events that have already been queued
                ClearEventQueue();
                // Stop any event evaluation that is already started
                ThreadMgr.CancelAllRunningWork();

                // Checks all the rules for dirty usage, if dirty saves them to the DB
                SaveUsageData(RuleStoreBeingProcessed, SqlAdapter);

                // Save any modifications made.
                RuleModificationService ruleMods = AdvisorSystem.Instance.RequestService("RuleModification") as RuleModificationService;
                if (ruleMods != null)
                {
                    ruleMods.PushModsToDB();
                }

                // Stop leaves the engine in Initialized, so a later Start is allowed and reloads
                // the rules.
                CurrentState = State.Initialized;
            }
            else
            {
                // The queue is cleared even when the engine is not running, so events queued
                // before Start are not processed later.
                ClearEventQueue();
                AdvisorTraceSource.Instance.TraceInfo("Rule engine: not in a state to stop. Current state: " + CurrentState);
            }

            return true;
        }

        private void RegisterRuleServices()
        {
            AdvisorSystem.Instance.AddService(new SignalActionService());
            AdvisorSystem.Instance.AddService(new RuleModificationService());
            AdvisorSystem.Instance.AddService(new MelmeNex.Rules.Services.RuleDeploymentService());
        }

        internal void RegisterOurselvesToServices(AdvisorSystem advSystem)
        {
            IAdvisorService ruleDeploySrvc;
            ruleDeploySrvc = advSystem.RequestService("RuleDeploymentAction");
            MelmeNex.Rules.Services.RuleDeploymentService ruleDeploy = ruleDeploySrvc as MelmeNex.Rules.Services.RuleDeploymentService;
            if (ruleDeploy != null)
            {
                ruleDeploy.NewRulesAvailable += new AdvisorServiceEvent(ruleDeploySrvc_NewRulesAvailable);
            }
        }

        #endregion

        #region Attaching To Application Monitor

        // Since this runs on the queue processing thread, we ensure that events are serialized and don't double up when evaluating
        // EvaluationThreadMgr is a ThreadMgmt object that supports the creation of tasks while concurrency is being managed so previously submitted tasks
        // will not compete. This mgmt object is all sharing the same concurrency mgmt object with other threads that we want to be serialized 
        // as well. This ensures that all work related to evaluation is serialized
        //
        // Attach Event Handlers to the application monitor
        private void AttachApplicationMonitor(AdvisorSystem advSystem)
        {
            IMsgMonitorToEngine winMsgMonitor = advSystem.ApplicationMonitor as IMsgMonitorToEngine;

            // advSystem is already dereferenced on the line above, so this check never turns a
            // null into false.
            if (advSystem != null)
            {
                m_msgQueue.MsgEventsAddedHandler += new MsgQue.MsgQue_EventsAdded(queue_MsgEventsAddedHandler);
                advSystem.AppHeart.RegisterForPulse(m_msgQueue);
                AdvisorTraceSource.Instance.TraceInfo(this.GetType().Name + ": Attached heart beat");

                if (winMsgMonitor != null)
                {
                    AdvisorTraceSource.Instance.TraceInfo(this.GetType().Name + ": Attaching message monitor");

                    // When the monitor has an event for us, we can create a message event and enter onto our queue.
                    m_msgMonitorEvents = new MonitorEvents(m_msgQueue);
                    m_msgMonitorEvents.TopLevelIsNeededHandler += new MonitorEvents.TopLevelIsNeeded(ApplicationMonitor_NewWindow);

                    // Start processing the queue
                    winMsgMonitor.RegisterToMsgQueue(m_msgMonitorEvents);

                    advSystem.SystemAppMonitor.CollectPEPOnDemand += new ApplicationMonitor.OnDemandSignalEventHandler(WindowSignalEventHandler);
                }
            }
        }

        private void DetachApplicationMonitor(ApplicationMonitor appMonitor)
        {
            IMsgMonitorToEngine winMsgMonitor = appMonitor as IMsgMonitorToEngine;

            if (appMonitor != null && winMsgMonitor != null)
            {
                AdvisorTraceSource.Instance.TraceInfo("Rule Engine: Detaching From window monitoring queue.");
                winMsgMonitor.UnRegisterFromMsgQueue(m_msgMonitorEvents);
            }
        }

        #endregion

        #region Providers For Event Handlers


        /// <summary>
        /// Runs on RuleHost Application thread Provides better performance as starting eval threads are postponed
        /// 
        /// Event handler for handling new windows. In this method, you can immediately setup
        /// events and handlers for the individual fields within the window.
        /// </summary>
        public void ApplicationMonitor_NewWindow(IWindowIdDescription identification, ref bool isNeeded)
        {
            // Who knows, more important work maybe happening on the sneak into our method here
            if (CurrentState == State.Running)
            {
                // If this property is not set by now, something has gone wrong. Or a coding conventions
                // was ignored.
                if (this.RuleStoreCurrentState == RuleStoreLoadingState.NotSet)
                {
                    throw new InvalidOperationException("RuleEngine: NewWindow: RuleStoreCurrentState is not set.");
                }

                if (this.RuleStoreCurrentState == RuleStoreLoadingState.RuleStoreLoading)
                {
                    // The Rule store is in the process of being refreshed, force an overly eager system
                    // to hold back on its process.
                    isNeeded = true;
                    return;
                }
                isNeeded = DoesRuleExistsForThisWindow(identification.GetIdOfTopMostWindow());
            }
            else
            {
                // Engine might be paused or canceled.
                isNeeded = false;
                AdvisorTraceSource.Instance.TraceWarning("RuleEngine: NewWindow: event will not be processed because CurrentState is: " + CurrentState);
            }
        }

        private bool DoesRuleExistsForThisWindow(string topWindowId)
        {
            bool doesRuleExist = false;
            if (this.RuleStoreCurrentState == RuleStoreLoadingState.RuleStoreLoadComplete )
            {
                // This will let callers use the rule store even if it is being updated,
                // because one of the objects of the RuleStore class is concurrent.
                // The risk of by passing the locks and crashing doesn't appear to be greater than
                // assigning the store to a local variable.
                RuleStore loadedRuleStore = this.RuleStoreBeingProcessed;
                // Be aggressive, any window whose top level or field window id has no actual rules is not needed, so don't take the performance hit
                if (loadedRuleStore.RuleExistsForHostWindow(topWindowId))
                {
                    doesRuleExist = true;
                }
                else if (loadedRuleStore.Host_WindowListNoFieldInfo(topWindowId))
                {
                    doesRuleExist = true;
                }
            }
            return doesRuleExist;
        }

        #endregion

        #region windows msg / Event Queue Processing

        private void ClearEventQueue()
        {
            m_msgQueue.Clear();
        }

        private void queue_MsgEventsAddedHandler(string eventType)
        {
            // Don't tie up Advisor Host's time with evaluation, etc.
            // The event will be processed when the state is well received
            if (CurrentState != State.Running)
            {
                return; 
            }

            // Process the queue...unless an exception occurs
            while (true)
            {
                MsgEvent anEvent = null;
                // A null event means the queue is empty, and it ends the loop. Events that arrive
                // during processing are picked up in the same loop.
                m_msgMonitorEvents.MonitorMsgQue.TryRemoveMsgEventFromQueue(out anEvent);

                if (anEvent == null)
                {
                    return; // Queue is empty. Done.
                }

                // This will throw if cancellation is happening
                ProcessEvent(anEvent);
            }
        }

        private void ProcessEvent(MsgEvent msgevent)
        {
            // Enum.Parse throws on an unknown event type name. That exception escapes the loop and
            // leaves the remaining events for the next pulse.
            MsgEventTypes eventName = (MsgEventTypes)Enum.Parse(typeof(MsgEventTypes), msgevent.EventType);
            switch (eventName)
            {
                case MsgEventTypes.InitialShow:
                    {
                        AdvisorTraceSource.Instance.TraceDebug("RuleEngine: Received message event, InitialShow Id: " + msgevent.IdKey.GetIdOfTopMostWindow());
                        // Be aggressive, any window whose top level or field window id has no actual rules is not needed, so don't take the performance hit
                        if (DoesRuleExistsForThisWindow(msgevent.IdKey.GetIdOfTopMostWindow()))
                        {
                            CreateWindowHandler(msgevent);
                        }
                    }
                    break;
                case MsgEventTypes.ValueChanged:
                    {
                        // Be aggressive, any window whose top level or field window id has no actual rules is not needed, so don't take the performance hit
                        if (DoesRuleExistsForThisWindow(msgevent.IdKey.GetIdOfTopMostWindow()))
                        {
                            ValueChangedHandler(msgevent);
                        }
                    }
                    break;
                case MsgEventTypes.WindowSignal:
                    {
                        // Be aggressive, any window whose top level or field window id has no actual rules is not needed, so don't take the performance hit
                        if (DoesRuleExistsForThisWindow(msgevent.IdKey.GetIdOfTopMostWindow()))
                        {
                            WindowSignalEventHandler(msgevent);
                        }
                    }
                    break;
                // Frequency pulses come from the heartbeat rather than a window, so they skip the
                // per-window rule check.
                case MsgEventTypes.HeartPulse:
                    {
                        FireFrequencyEvent();
                    }
                    break;
                default:
                    {
                    }
                    break;
            }
        }


        private void CreateWindowHandler(MsgEvent msgevent)
        {
            CreateWindowEventArgs args = new CreateWindowEventArgs();
            args.WindowIdKey = msgevent.IdKey;

            MsgEventType_GeneralContent contents = msgevent.Contents as MsgEventType_GeneralContent;
            args.EventCallbacks = contents.Args["WindowEventsType"] as WindowEventCallbacks;
            args.WinMsgMonitor = AdvisorSystem.Instance.ApplicationMonitor as IMsgMonitorToEngine;

            FireWindowEvent(ms_CreateEventArgsType, args);
        }

        private void ValueChangedHandler(MsgEvent msgevent)
        {
            ValueChangedEventArgs args = new ValueChangedEventArgs();
            args.WindowIdKey = msgevent.IdKey;

            MsgEventType_GeneralContent contents = msgevent.Contents as MsgEventType_GeneralContent;
            args.EventCallbacks = contents.Args["WindowEventsType"] as WindowEventCallbacks;
            args.WinMsgMonitor = AdvisorSystem.Instance.ApplicationMonitor as IMsgMonitorToEngine;

            if (contents.Args.ContainsKey("OldValue"))
            {
                args.PreValue = contents.Args["OldValue"];
            }
            if (contents.Args.ContainsKey("CurrentValue"))
            {
                args.CurrentValue = contents.Args["CurrentValue"];
            }

            if (contents.Args.ContainsKey("OldIndex"))
            {
                args.PreIndex = contents.Args["OldIndex"];
            }
            if (contents.Args.ContainsKey("CurrentIndex"))
            {
                args.CurrentIndex = contents.Args["CurrentIndex"];
            }

            if (contents.Args.ContainsKey("SAMOneDefault"))
            {
                args.SAMOneDefault = contents.Args["SAMOneDefault"];
            }

            FireWindowEvent(ms_ValueChangedEventArgsType, args);
        }

        private void FireFrequencyEvent()
        {
            AdvisorTraceSource.Instance.TraceDebug(string.Format(GetType().Name + ": FireHeartBeatFrequencyEvent"));

            RuleStore currentStore = RuleStoreBeingProcessed;

            if (currentStore != null)
            {
                BaseRuleEventArg args = new BaseRuleEventArg();
                args.eventType = ms_FrequencyExpressionEventArgsType;

                currentStore.ApplyToTrigger(args);
            }
        }

        /// <summary>
        /// Errors are only traced here, so a signal missing WindowSignalType or Payload does not
        /// stop the queue loop. A missing Payload entry throws before the event is fired.
        /// </summary>
        private void WindowSignalEventHandler(MsgEvent msgevent)
        {
            try
            {
                WindowSignalEventArgs args = new WindowSignalEventArgs();
                MsgEventType_GeneralContent contents = msgevent.Contents as MsgEventType_GeneralContent;
                // If Value is not set, Advisor can still work with the rest of the rules.
                args.SignalID = contents.Args["WindowSignalType"].ToString();
                args.Payload = contents.Args["Payload"];
                args.EventCallbacks = contents.Args["WindowEventsType"] as WindowEventCallbacks;
                args.WinMsgMonitor = AdvisorSystem.Instance.ApplicationMonitor as IMsgMonitorToEngine;

                args.WindowIdKey = msgevent.IdKey;

                AdvisorTraceSource.Instance.TraceInfo(string.Format("RuleEngine: FireWindowEvent - window: {0}, event type: WindowSignalEvent, SignalId: {1}, Payload: {2}", msgevent.IdKey.Id, args.SignalID, args.Payload));

                FireWindowEvent(ms_WindowSignalEventArgsType, args);
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceException(e.Message);
            }

        }

        #endregion

        #region Event Calling Methods

        /// <summary>
        /// Pass the event on to the RuleStore objects. Note that the RuleStoreBeingProcessed local variable grabs a copy of
        /// the current RuleStore in case it gets changed while working. This will cause the rest of the method to use
        /// the original RuleStore and not the newly updated one.
        ///
        /// The Event handling methods are responsible for queuing up real work
        /// on the evaluation queue by Tasks (with ordered concurrency which forces sequential excution)
        /// </summary>
        private void FireWindowEvent(Type eventType, BaseRuleEventArg args)
        {
            // This cast limits args to window event types. A non-window argument throws
            // InvalidCastException before the try block.
            BaseWindowEventArgs wargs = (BaseWindowEventArgs)args;
            string topwnId = wargs.WindowIdKey.GetIdOfTopMostWindow();
            string fieldId = wargs.WindowIdKey.GetIdOfFieldWindow();
            // Missing ids become empty strings, so WindowIdentifier and the event key are never
            // built with null.
            WindowIdentifier wndId = new WindowIdentifier(topwnId == null ? string.Empty : topwnId, fieldId == null ? string.Empty : fieldId );
            AdvisorTraceSource.Instance.TraceDebug(string.Format("RuleEngine: FireWindowEvent - top window: {0}, field: {1}, event type: {2}, threadID: {3}",
                    wndId.HostWindowId, wndId.ControlId, eventType.ToString(), System.Threading.Thread.CurrentThread.ManagedThreadId));

            // Taking the current store once means a dynamic swap during the call cannot split one
            // event across two stores.
            RuleStore currentStore = RuleStoreBeingProcessed;

            if (currentStore == null)
            {
                return;
            }
            try
            {
                WindowEventKey eventKey = new WindowEventKey(wndId, eventType);
                currentStore.ApplyUpdate(eventKey, args);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // this is OK to swallow. It is possible that the engine has been stopped while the thread is still processing.
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceException("Caught unexpected exception in Advisor Rule Engine:\n" + ex.ToString());
            }
        }

        #endregion

        #region Rule Store Management

        /// <summary>
        /// The RuleStore engine needs to expose a single object that is the up-to-date collection 
        /// of loaded rule data. It will also package up the data and associated objects to be 
        /// evaluated upon an event occuring from an advisor monitor.
        /// </summary>
        internal RuleStore RuleStoreBeingProcessed { get; set; }

        internal ISQLDataAccess SqlAdapter
        {
            get;
            set;
        }

        public RuleStoreLoadingState RuleStoreCurrentState { get; protected set; }

        private bool UsingDefaultData
        {
            // Only one option for now.
            get { return true; }
        }

        //
        // DynamicRuleStoreUpdates
        // This can be set at various times by a separate thread. The updates to this rule store are applied to the Rule Store in use during a
        // rule execution call, but not currently.
        //
        internal RuleStore DynamicRuleStoreUpdates;

        private void ruleDeploySrvc_NewRulesAvailable(object sender, object arg, out bool success)
        {
            string tempfilePath = arg as string;

            // This runs on the deployment service's thread, not the ordered work queue. The swap
            // therefore runs alongside event evaluation, and DetectWhenNoRulesExecuting is what
            // keeps it from replacing a store in use.
            this.DynamicRuleStoreUpdates = MelmeNex.Data.RuleEngineDefaultDataProvider.LoadRulesFromBuffer(tempfilePath);

            success = LoadNewDynamicRules();
        }

        MonitorEvents m_msgMonitorEvents;

        // Each time a load is called, a new behavior store is generated and loaded.
        // Modifications in the form of overrides can be made and saved off. Modifications can be
        // triggered by button clicks and by other events / rules. Since overrides are a function
        // of the RuleStore in using currently via the property RuleStoreBeingProcessed, it is suggested that both
        // the private static modification store MUST be assigned to the new rulestore generated by load
        // and all behavior queries must be routed to the acutal store in use and not these internal copies.
        // SetRuleStoreAndApplyMods is the method that performs the mentioned operations.
        private void LoadRulesAndRelatedDataAsync(bool forceNewRuleStore)
        {
            ThreadMgr.DoSingleOrderedWork
            (
                (payload) =>
                
                {
                    try
                    {
                        // The loading state is set first, inside the ordered work item. Until
                        // RuleStoreLoadComplete is set below, ApplicationMonitor_NewWindow reports
                        // every window as needed, and DoesRuleExistsForThisWindow returns false,
                        // so queued events for those windows are dropped.
                        this.RuleStoreCurrentState = RuleStoreLoadingState.RuleStoreLoading;
                        // When forceNewRuleStore is false, the store already in place is reloaded
                        // rather than replaced. This keeps the rules it holds and adds usage data,
                        // frequency handlers and modifications on top.
                        RuleStore ruleStore = this.RuleStoreBeingProcessed;
                        if (forceNewRuleStore)
                        {
                            ruleStore = MelmeNex.Data.RuleEngineDefaultDataProvider.UpdateDBFromSource(SqlAdapter);
                        }

                        // Check for cancelled work.
                        ThrowIfEvaluationThreadCancelled();

                        if (ruleStore == null)
                        {
                            string message = ": When requested to load Rules, the RuleStore cannot be null";
                            AdvisorTraceSource.Instance.TraceError(message);
                            throw new InvalidOperationException(this.GetType().Name + message);
                        }

                        // Get the mod store object ready and load the rules for applying overrides upon the ruleStore.
                        RuleModificationService modificationStore = AdvisorSystem.Instance.RequestService("RuleModification") as RuleModificationService;
                        if (modificationStore != null)
                        {
                            // The modification service's work store is detached before
                            // modifications are read from the database. SetRuleStoreAndApplyMods
                            // later attaches it to the newly published store.
                            modificationStore.WorkRuleStore = null;
                            modificationStore.ApplyModsFromDB();
                        }

                        // Check for cancelled work.
                        ThrowIfEvaluationThreadCancelled();

                        if (ruleStore != null)
                        {
                            // Populate the RuleStore with loaded UsageData.
                            // Note: This can be an enormous list. The provider will have to keep this in mind.
                            ruleStore.LoadUsageData(OnUsageDataLoading());
                        }


                        // If ruleStore were null, the check above would already have thrown, so
                        // the fallback to an empty store is only a guard.
                        this.RuleStoreBeingProcessed = ruleStore != null ? ruleStore : new RuleStore();

                        // If ThreadMgr of the store is null, the store will self-parallelize
                        this.RuleStoreBeingProcessed.ThreadMgr = this.ThreadMgr;

                        // The handlers are added to whichever store is published. When a
                        // non-forced reload reuses an existing store, they are added again on top
                        // of any handlers already attached.
                        this.RuleStoreBeingProcessed.RulePersistenceEvents.GetFrequency +=new RulePersistence.GetFrequencyHandler(RulePersistenceEvents_GetFrequency);
                        this.RuleStoreBeingProcessed.RulePersistenceEvents.SaveFrequency += new RulePersistence.SaveFrequencyHandler(RulePersistenceEvents_SaveFrequency);

                        // Assuming the Rule Store has been successfully loaded, we need to apply the mods.
                        bool presetWindowIdLists = false;
                        if (modificationStore != null)
                        {
                            presetWindowIdLists = modificationStore.SetRuleStoreAndApplyMods(this.RuleStoreBeingProcessed);
                        }
                        // When the modification service is missing, or it reports that it did not
                        // set the window id lists, they are built from the store itself. Without
                        // them, DoesRuleExistsForThisWindow would have no host window data to
                        // check.
                        if( !presetWindowIdLists )
                        {
                            this.RuleStoreBeingProcessed.InitializeAllWindowIDLists();
                        }


                        this.RuleStoreCurrentState = RuleStoreLoadingState.RuleStoreLoadComplete;
                        AdvisorTraceSource.Instance.TraceDebug(this.GetType().Name + ": Assigned loaded RuleStore to the RuleEngine");

                        OnEngineReady(m_engineEventArgs);
                    }
                    catch (OperationCanceledException)
                    {
                        this.RuleStoreCurrentState = RuleStoreLoadingState.NotSet;
                        AdvisorTraceSource.Instance.TraceDebug(String.Format(this.GetType().Name + ": rule loading canceled." ));
                        // This is necessary for the thread mgmt layer to see the operation cancel.
                        throw;
                    }
                    catch (Exception e)
                    {
                        this.RuleStoreCurrentState = RuleStoreLoadingState.NotSet;
                        AdvisorTraceSource.Instance.TraceDebug( this.GetType().Name + String.Format(": Exception thrown loading RuleStore. Exception: {0} \nInnerException: {1}", e.Message, e.InnerException != null ? e.InnerException.Message : String.Empty));
                    }
                },
                m_concurrencyMgr,
                null
            );
        }

        private void LoadNewDynamicRulesAsync()
        {
            ThreadMgr.DoSingleOrderedWork
            (
                (payload) =>
               {
                   LoadNewDynamicRules();
               },
                m_concurrencyMgr,
                null
            );
        }

        private bool LoadNewDynamicRules()
        {
            bool loadSuccessful = false;
            try
            {
                // The field is read once into a local. The rest of the method works on that single
                // snapshot, even if the deployment service assigns a new value meanwhile.
                RuleStore workingRuleStore = this.DynamicRuleStoreUpdates;
                // do a quick cheap check of nobody else can change the field while we test, asign, and then null it out.
                if (workingRuleStore == null)
                {
                    // Having no pending update counts as success, so the deployment service
                    // receives true.
                    return true;
                }
                this.RuleStoreCurrentState = RuleStoreLoadingState.RuleStoreLoading;

                // Current semantics of ref count with EvalThreadMagmt, only applies to software evaluation tasks. It is not a part of the event response
                // async mgmt. So changing the rulestore may not, in theory, block while some other event is evaluating. The last line is buffered with a
                //  reference and detection call on the ruleStore.
                //
                // Tell the current rule store it is being replaced.
                this.RuleStoreBeingProcessed.RemovingThisRuleStore = true;
                // Soft refresh for now, wait till we are 
                if (this.RuleStoreBeingProcessed.DetectWhenNoRulesExecuting())
                {
                    // Note :Changed in D240 (Dynamic Rules) to handle usage data for the changing rulestore
                    SaveUsageData(RuleStoreBeingProcessed, SqlAdapter);
                    this.RuleStoreBeingProcessed = workingRuleStore;
                    loadSuccessful = true;
                }

            }
            finally
            {
                // The load state is set to complete in every case, including failure, so that
                // window filtering starts again against whichever store is now current.
                this.RuleStoreCurrentState = RuleStoreLoadingState.RuleStoreLoadComplete;
                if (loadSuccessful)
                    OnNewDynamicRulesLoaded();
            }
            return loadSuccessful;
        }

        private void OnNewDynamicRulesLoaded()
        {
        }
        #endregion RuleStore Maintenance

        #region Event Handlers

        protected void ThrowIfEvaluationThreadCancelled()
        {
            TLSStore aStore = ApplicationEventThreadMgr.GetTLSStore();
            if (aStore != null)
            {
                System.Threading.CancellationToken Token = aStore.CancelToken;
                if (Token.IsCancellationRequested)
                {
                    aStore.CancelToken.ThrowIfCancellationRequested();
                }
            }
        }
        #endregion

        #region Standard Events

        protected virtual void OnEngineReady(EngineEventArgs e)
        {
        }

        protected virtual void OnEngineNotReady(EngineEventArgs e)
        {
            if (EngineNotReady != null)
            {
                EngineNotReady(this, e);
            }
        }

        private IList<UsageRecord> OnUsageDataLoading()
        {
            IList<UsageRecord> usageData = null;

            // Now that it's more reliable to just use the values in the dll to handle the database I'm leaving this as is
            // This is a temp fix where we just call the two methods to handle data base access and ruleStore population

            usageData = RuleEngineDefaultDataProvider.LoadUsageData(SqlAdapter);
            // A null list is treated as an error, which ends the load through the catch in
            // LoadRulesAndRelatedDataAsync. An empty list is accepted.
            if (usageData == null)
            {
                string message = "When requested to load usage records, the list cannot be null";
                AdvisorTraceSource.Instance.TraceError( message );
                throw new NullReferenceException( message );
            }

            return usageData;
        }

        private static void OnUsageDataSaving(IList<UsageRecord> usageRecords, ISQLDataAccess sqlAdapter)

        {
            RuleEngineDefaultDataProvider.Save(sqlAdapter, usageRecords);
            AdvisorTraceSource.Instance.TraceDebug( String.Format("{0} usage records were saved to DB.", usageRecords.Count) );
        }

        private void OnUsageDataDeleting(IList<UsageRecord> usageRecords)
        {
            AdvisorTraceSource.Instance.TraceDebug( "Advisor usage data in DB was emptied." );

            RuleEngineDefaultDataProvider.DeleteAllContext(SqlAdapter);
        }

        private static void DeletingDirtyUsage(IList<UsageRecord> usageRecords, ISQLDataAccess sqlAdapter)
        {
            // Always allow for the possibility of a data source raising
            // that would prevent deleting.
            int rowcount = RuleEngineDefaultDataProvider.DeleteDirtyRecords(usageRecords, sqlAdapter);
            AdvisorTraceSource.Instance.TraceDebug( rowcount + " Advisor DIRTY usage data records in DB were cleared.");
        }

        /// <summary>
        /// Clears all the old usage data stored in the database
        /// Then it takes all the dirty usage data and saves it. 
        /// </summary>
        /// <param name="ruleStore"></param>
        /// <param name="sqlAdapter"></param>
        internal static void SaveUsageData(RuleStore ruleStore, ISQLDataAccess sqlAdapter)
        {
            // A missing store, or one with no rules, writes nothing and keeps its usage data.
            if (ruleStore == null || ruleStore.Rules.Count == 0)
            {
                return;
            }
            List<UsageRecord> dirtyRecords = getDirtyRecords(ruleStore);

            // Only the database rows matching dirty records are removed before the save. Clean
            // records already stored stay untouched, so the save does not create duplicates.
            if (dirtyRecords.Count > 0)
            {
                DeletingDirtyUsage(dirtyRecords, sqlAdapter); 
            }

            // This save runs even when the dirty list is empty, in which case it logs zero
            // records. ClearUsageData runs after the save, so a failed save leaves the in-memory
            // usage data in place.
            OnUsageDataSaving(dirtyRecords, sqlAdapter);
            ruleStore.ClearUsageData();
        }

        /// <summary>
        /// Creates a list of only the records that are marked as dirty
        /// </summary>
        /// <param name="ruleStore"></param>
        /// <returns></returns>
        internal static List<UsageRecord> getDirtyRecords(RuleStore ruleStore)
            {
                bool keepClearing = true;
            // The store can set keepClearing to false. An empty dirty list is then returned, and
            // nothing new is saved.
            List<UsageRecord> resultsUsageRecords = ruleStore.GetUsageData(ref keepClearing);
            List<UsageRecord> dirtyRecords = new List<UsageRecord>();
                if (keepClearing)
                {
                    foreach (UsageRecord record in resultsUsageRecords)
                    {
                        if (record.IsDirty)
                        {
                            dirtyRecords.Add(record);
                        }
                    }
                }
            return dirtyRecords;
            }

           
        #endregion

        //Determines if there is any frequencyRecords associated with the rule and expression that are in the database
        private FrequencyRecord RulePersistenceEvents_GetFrequency(Guid ruleGuid, Guid exprGuid, out FrequencyRecord frqRecord)
        {
            // The out parameter and the return value hold the same record.
            return frqRecord = RuleEngineDefaultDataProvider.LoadFrequencyRecord(SqlAdapter, ruleGuid, exprGuid);
        }

        //Saves the Frequency Record
        private void RulePersistenceEvents_SaveFrequency(FrequencyRecord frqRecord)
        {
            RuleEngineDefaultDataProvider.Save(SqlAdapter, frqRecord);
        }

    }

}
