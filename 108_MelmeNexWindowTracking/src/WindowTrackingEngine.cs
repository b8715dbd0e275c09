#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using MelmeNex.Core;
using MelmeNex.Core.MsgMonitorTypes;
using MelmeNex.Data;
using MelmeNex.Services;
using MelmeNex.Shared;
using MelmeNex.Shared.Configuration;
using MelmeNex.Shared.Logging;

#endregion

namespace MelmeNex.WindowTracking
{
    /// <summary>
    /// Engine that turns monitor messages about top-level windows into PEPWindowTrackingRecord
    /// entries: one open record per window key while the window lives, moved to a batch when it is
    /// destroyed and saved in groups.
    /// </summary>
    public class WindowTrackingEngine : AdvisorExtensibility, Core.IAdvisorEngine
    {
        private EngineReadyHandler _observers;
        private EngineNotReadyHandler _notReadObservers;
        /// <summary>
        /// Records of destroyed windows waiting to be saved. Flushed when it grows past 10 entries
        /// and on Stop.
        /// </summary>
        private List<IPEPWindowTrackingData> m_aggregatedWindowList;
        private readonly ApplicationEventThreadMgr ThreadMgr = new ApplicationEventThreadMgr();
        private MonitorEvents m_msgMonitorEvents;
        private WindowTrackingService m_TrackingService;
        private EngineEventArgs m_engineEventArgs;
        /// <summary>
        /// Open records keyed by IdKey.Key. A key is present only between its InitialShow and its
        /// WindowDestroyed.
        /// </summary>
        private SyncDictionary<string, IPEPWindowTrackingData> m_windowOpenRecordDict;
        private AdvisorTraceSource m_windowTrackingTraceSource;
        private OrderedConcurrencyMgr OrderedConcurrencyManager;
        protected Object _engineLock = new Object();

        #region Events

        public event EngineReadyHandler EngineReady
        {
            add
            {
                EngineReadyHandler observers;
                if(value == null) return;

                // Lock-free subscribe. Delegates are immutable, so a combined copy is built and
                // swapped in only if no other thread replaced the list in the meantime. Otherwise
                // it rereads and retries.
                do
                {
                    observers = _observers;
                    EngineReadyHandler latest = (EngineReadyHandler)Delegate.Combine(observers, value);
                    if(Interlocked.CompareExchange(ref _observers, latest, observers) == observers)
                        break;
                } while(true);
            }
            remove
            {
                EngineReadyHandler observers;
                if(value == null) return;

                // Same compare-and-swap retry as add, so a concurrent add or remove is never lost.
                do
                {
                    observers = _observers;
                    EngineReadyHandler latest = (EngineReadyHandler)Delegate.Remove(observers, value);
                    if(Interlocked.CompareExchange(ref _observers, latest, observers) == observers)
                        break;
                } while(true);
            }
        }

        public event EngineNotReadyHandler EngineNotReady
        {
            add
            {
                EngineNotReadyHandler observers;
                if(value == null) return;

                // Same lock-free retry loop as EngineReady, applied to the not-ready list.
                do
                {
                    observers = _notReadObservers;
                    EngineNotReadyHandler latest = (EngineNotReadyHandler)Delegate.Combine(observers, value);
                    if(Interlocked.CompareExchange(ref _notReadObservers, latest, observers) == observers)
                        break;
                } while(true);
            }
            remove
            {
                EngineNotReadyHandler observers;
                if(value == null) return;

                do
                {
                    observers = _notReadObservers;
                    EngineNotReadyHandler latest = (EngineNotReadyHandler)Delegate.Remove(observers, value);
                    if(Interlocked.CompareExchange(ref _notReadObservers, latest, observers) == observers)
                        break;
                } while(true);
            }
        }

        #endregion

        #region Construction/Initialization/Shutdown/Startup

        public WindowTrackingEngine()
        {
            m_windowOpenRecordDict = new SyncDictionary<string, IPEPWindowTrackingData>();
            m_aggregatedWindowList = new List<IPEPWindowTrackingData>();
            m_engineEventArgs = new EngineEventArgs(this);
        }

        /// <summary>
        /// Sets up tracing, the database and the monitor hookup. Start is only accepted after this
        /// has set the state to Initialized.
        /// </summary>
        public override void Initialize(AdvisorSystem AdvSystem)
        {
            m_windowTrackingTraceSource = AdvSystem.GetTraceSource("WinTrackingEng");
            m_windowTrackingTraceSource.TraceInfo(" Initializing engine");

            DefaultDataProvider.InitializeDB();
            OrderedConcurrencyManager = ApplicationEventThreadMgr.GetSingleOrderedConcurrencyManagementObject();

            AttachApplicationMonitor(AdvSystem.SystemAppMonitor);

            CurrentState = State.Initialized;
        }

        /// <summary>
        /// Order matters. Detaching first stops new events, then Stop saves all pending and open
        /// records before the tracking service is shut down.
        /// </summary>
        public override void Shutdown(AdvisorSystem AdvSystem)
        {
            DetachApplicationMonitor(AdvSystem.SystemAppMonitor);

            Stop();

            if(m_TrackingService != null)
                m_TrackingService.Shutdown(AdvSystem);

            m_windowTrackingTraceSource.TraceInfo(" Shutdown WindowTracking engine");
            CurrentState = State.Shutdown;
        }

        /// <summary>
        /// Starts only from Initialized. Returns true when already running and false from any other
        /// state.
        /// </summary>
        public override bool Start()
        {
            Boolean returnValue = false;
            if(CurrentState == State.Initialized)
            {
                m_windowTrackingTraceSource.TraceInfo(" Starting WindowTracking engine");

                m_windowTrackingTraceSource.TraceInfo(" Getting config for WindowTracking engine");
                // A configured assembly data provider is rejected before any adapter is created.
                if(AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "DataProviderFilePath") is AssemblySetting)
                {
                    m_windowTrackingTraceSource.TraceException(" During engine start, trying to use non-default data provider. This is currently unsupported");
                    throw new NotImplementedException("Trying to use non-default data provider is currently unsupported");
                }
                // Failures here are only traced. The SqlAdapter check below decides whether Start
                // goes on.
                try
                {
                    m_windowTrackingTraceSource.TraceDebug(" Using default data adapter");
                    SqlAdapter = DefaultDataProvider.DataAdapter;
                    m_TrackingService = new WindowTrackingService(SqlAdapter);
                    m_TrackingService.Initialize(AdvisorSystem.Instance);
                }
                catch(DatabaseVersionException dbvEx)
                {
                    m_windowTrackingTraceSource.TraceDebug(" Engine cannot start because the database version is not recognized. Excetion: " + dbvEx.Message);
                }
                catch(Exception ex)
                {
                    m_windowTrackingTraceSource.TraceDebug(" Engine cannot start because of the following excetion: " + ex.Message);
                }

                if(SqlAdapter == null)
                {
                    throw new InvalidOperationException(" No data adapter available for " + GetType().Name);
                }

                // EngineReady is raised only after the state is EngineRunning, so subscribers see
                // a running engine.
                m_TrackingService.Start();
                CurrentState = State.EngineRunning;
                returnValue = true;
                OnEngineReady(m_engineEventArgs);
            }
            else if(CurrentState == State.EngineRunning)
            {
                m_windowTrackingTraceSource.TraceInfo(" Window Tracking engine already running.");
                returnValue = true;
            }
            else
            {
                m_windowTrackingTraceSource.TraceInfo(" Engine is currently " + CurrentState + ", and can not start from it's current state.");
            }

            return returnValue;
        }

        /// <summary>
        /// Raises EngineNotReady first, then saves the batched records and every still-open record,
        /// and returns to Initialized.
        /// </summary>
        public override bool Stop()
        {
            Boolean returnValue = false;
            if(CurrentState == State.EngineRunning)
            {
                OnEngineNotReady(m_engineEventArgs);

                m_windowTrackingTraceSource.TraceInfo(" Stopping Engine");

                m_windowTrackingTraceSource.TraceInfo(" Saving window tracking data.");
                m_TrackingService.SaveWindowTrackingData(m_aggregatedWindowList);
                // Windows still active have their current active span added before saving. For
                // example, last activated 40 seconds ago with 100 stored gives 140.
                foreach(IPEPWindowTrackingData item in m_windowOpenRecordDict.Values)
                {
                    PEPWindowTrackingRecord recordWindow = item as PEPWindowTrackingRecord;
                    if(recordWindow.IsActive)
                    {
                        recordWindow.ActivationTime += Convert.ToInt32(DateTime.Now.Subtract(recordWindow.LastActivation).TotalSeconds);
                    }
                    m_TrackingService.SaveWindowTrackingData(recordWindow);
                }

                // Both collections are emptied, so a later Start begins with no open windows.
                m_aggregatedWindowList.Clear();
                m_windowOpenRecordDict.Clear();

                m_TrackingService.Stop();
                CurrentState = State.Initialized;
                returnValue = true;
            }
            else if(CurrentState == State.Initialized)
            {
                m_windowTrackingTraceSource.TraceInfo(" Engine already stopped");
                returnValue = true;
            }
            else
            {
                m_windowTrackingTraceSource.TraceInfo(" Engine currently " + CurrentState + ". The engine must be in a running state before it can be stopped.");
                returnValue = false;
            }

            return returnValue;
        }

        #endregion

        #region Accessors

        internal ISQLDataAccess SqlAdapter { get; set; }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Opts in only top windows with a non-empty Id, and only while running. Otherwise isNeeded
        /// is left as the caller set it.
        /// </summary>
        public void ApplicationMonitor_NewWindow(IWindowIdDescription idDesc, ref bool isNeeded)
        {
            if(CurrentState == State.EngineRunning)
            {
                if(!String.IsNullOrEmpty(idDesc.Id) && idDesc.IsTopWindow)
                {
                    isNeeded = true;
                }
            }
            else
            {
                m_windowTrackingTraceSource.TraceWarning(" NewWindow event will not be processed because CurrentState is " + CurrentState);
            }
        }

        private void ApplicationMonitor_EngineShutdown(object sender)
        {
            AdvisorSystem.Instance.ShutdownServices();
            Shutdown(AdvisorSystem.Instance);
        }

        #endregion

        #region Private Methods

        private void AttachApplicationMonitor(ApplicationMonitor appMonitor)
        {
            IMsgMonitorToEngine iappEng = appMonitor.MsgMonitor as IMsgMonitorToEngine;
            if(appMonitor != null && iappEng != null)
            {
                m_windowTrackingTraceSource.TraceInfo(" Attaching Application Monitor");
                // The queue name joins the type name and the current time.
                m_msgMonitorEvents = new MonitorEvents(new MsgQue(GetType().Name + "#" + DateTime.Now.ToString()));
                m_msgMonitorEvents.TopLevelIsNeededHandler += ApplicationMonitor_NewWindow;
                iappEng.RegisterToMsgQueue(m_msgMonitorEvents);
                // From here on, each batch of added messages triggers ProcessQueue.
                m_msgMonitorEvents.MonitorMsgQue.MsgEventsAddedHandler += MonitorMsgQue_MsgEventsAddedHandler;
            }
        }

        private void DetachApplicationMonitor(ApplicationMonitor appMonitor)
        {
            IMsgMonitorToEngine iappEng = appMonitor as IMsgMonitorToEngine;
            if(appMonitor != null && iappEng != null)
            {
                m_windowTrackingTraceSource.TraceInfo(" Detaching Application Monitor");
                iappEng.UnRegisterFromMsgQueue(m_msgMonitorEvents);
            }
        }

        /// <summary>
        /// Queue draining is handed to the shared ordered concurrency manager obtained in
        /// Initialize, not run on the raising thread.
        /// </summary>
        private void MonitorMsgQue_MsgEventsAddedHandler(String eventType)
        {
            ThreadMgr.DoSingleOrderedWork(ProcessQueue, OrderedConcurrencyManager, null);
        }

        /// <summary>
        /// Drains the queue until it is empty. Events for non-top windows, and event types not
        /// listed, are removed and dropped.
        /// </summary>
        private void ProcessQueue(object sender)
        {
            Boolean eventFoundInQueue = false;
            MsgEvent eventToProcess = null;
            do
            {
                eventFoundInQueue = m_msgMonitorEvents.MonitorMsgQue.TryRemoveMsgEventFromQueue(out eventToProcess);
                if(eventFoundInQueue && eventToProcess.IdKey.IsTopWindow)
                {
                    switch(eventToProcess.EventType)
                    {
                        case "InitialShow":
                            InitialShowHandler(eventToProcess);
                            break;
                        case "ActivateStateChange":
                            ActivateStateChangeHandler(eventToProcess);
                            break;
                        case "WindowIdChanged":
                            WindowIdChangedHandler(eventToProcess);
                            break;
                        case "WindowDestroyed":
                            WindowDestroyedHandler(eventToProcess);
                            break;
                    }
                }
            } while(eventFoundInQueue);

            return;
        }

        /// <summary>
        /// First show creates a record. A repeat show for a known key only bumps ActivationCount
        /// and stamps LastActivation with the current time.
        /// </summary>
        private void InitialShowHandler(MsgEvent eventToProcess)
        {
            if(!m_windowOpenRecordDict.ContainsKey(eventToProcess.IdKey.Key))
            {
                // The context list is read by position: 0 is the context, 1 the user and 2 the
                // machine, so it needs at least three entries.
                string[] currentContext = AdvisorSystem.Instance.Configuration.GetCurrentContext();

                PEPWindowTrackingRecord record = new PEPWindowTrackingRecord();
                record.ContextID = currentContext[0];
                record.WindowName = eventToProcess.IdKey.Id;
                record.ActivationCount = 1;
                record.ActivationTime = 0;
                record.DateCaptured = eventToProcess.OccurredAt;
                record.LastActivation = eventToProcess.OccurredAt;
                record.IsActive = true;
                record.MachineId = currentContext[2];
                record.UserId = currentContext[1];

                m_windowTrackingTraceSource.TraceDebug(" Window create signal for " + eventToProcess.IdKey.Id);
                m_windowOpenRecordDict.Add(eventToProcess.IdKey.Key, record);
            }
            else
            {
                PEPWindowTrackingRecord record = m_windowOpenRecordDict[eventToProcess.IdKey.Key] as PEPWindowTrackingRecord;
                record.ActivationCount += 1;
                record.LastActivation = DateTime.Now;
                m_windowOpenRecordDict[eventToProcess.IdKey.Key] = record;
            }
        }

        /// <summary>
        /// Activation starts a timing span only if the record is not already active, so repeated
        /// activations do not reset LastActivation.
        /// </summary>
        private void ActivateStateChangeHandler(MsgEvent eventToProcess)
        {
            // Expects general content with a boolean "IsActivated" argument and an open record for
            // the key.
            Boolean windowActivated = (Boolean)(eventToProcess.Contents as MsgEventType_GeneralContent).Args["IsActivated"];
            if(windowActivated)
            {
                PEPWindowTrackingRecord record = m_windowOpenRecordDict[eventToProcess.IdKey.Key] as PEPWindowTrackingRecord;
                if(!record.IsActive)
                {
                    record.LastActivation = eventToProcess.OccurredAt;
                    record.IsActive = true;

                    m_windowTrackingTraceSource.TraceDebug(" Activation signal for " + eventToProcess.IdKey.Id);
                    m_windowTrackingTraceSource.TraceDebug(" Adding last Activation timestamp for " + eventToProcess.IdKey.Id + " " + record.LastActivation);
                }

                m_windowOpenRecordDict[eventToProcess.IdKey.Key] = record;
            }
            else
            {
                m_windowTrackingTraceSource.TraceDebug(" Deactivation signal for " + eventToProcess.IdKey.Id);

                PEPWindowTrackingRecord record = m_windowOpenRecordDict[eventToProcess.IdKey.Key] as PEPWindowTrackingRecord;
                record.IsActive = false;
                // Adds whole seconds since LastActivation. For example, activated at 10:00:00 and
                // deactivated at 10:00:25 adds 25.
                record.ActivationTime += Convert.ToInt32(DateTime.Now.Subtract(record.LastActivation).TotalSeconds);

                // A span that rounds to 0 with no earlier time is stored as 1, so an activated
                // window never saves 0 seconds.
                if(record.ActivationTime == 0)
                    record.ActivationTime = 1;

                m_windowTrackingTraceSource.TraceDebug(" Applying activation time to " + eventToProcess.IdKey.Id + " time:" + record.ActivationTime);
                m_windowOpenRecordDict[eventToProcess.IdKey.Key] = record;
            }
        }

        /// <summary>
        /// An Id change is handled as closing the old window and opening a new one under the same
        /// key. Unknown keys are ignored.
        /// </summary>
        private void WindowIdChangedHandler(MsgEvent eventToProcess)
        {
            if(m_windowOpenRecordDict.ContainsKey(eventToProcess.IdKey.Key))
            {
                GeneralEventArgs deactivatedArgs = new GeneralEventArgs(1);
                deactivatedArgs.Add("IsActivated", false);

                MsgEventType_GeneralContent deactivatedEventContent = new MsgEventType_GeneralContent(deactivatedArgs);

                MsgEvent deactivatedEvent = new MsgEvent(eventToProcess.OccurredAt, eventToProcess.IdKey, MsgEventTypes.ActivateStateChange.ToString(), deactivatedEventContent);
                MsgEvent windowDestoryedEvent = new MsgEvent(eventToProcess.OccurredAt, eventToProcess.IdKey, MsgEventTypes.WindowDestroyed.ToString(), null);

                // Deactivating before destroying adds the elapsed time to the old record before it
                // moves to the batch. Destroying removes the key, so the InitialShow below creates
                // a fresh record instead of counting a repeat.
                ActivateStateChangeHandler(deactivatedEvent);
                WindowDestroyedHandler(windowDestoryedEvent);


                GeneralEventArgs activatedArgs = new GeneralEventArgs(1);
                activatedArgs.Add("IsActivated", true);

                MsgEventType_GeneralContent activatedEventContent = new MsgEventType_GeneralContent(activatedArgs);

                // The new description keeps the same Key but takes its Id from the "CurrentValue"
                // argument, so the new record carries the new window name.
                WindowIdKeyDescription generatedDescription = new WindowIdKeyDescription(eventToProcess.IdKey.Key, (eventToProcess.Contents as MsgEventType_GeneralContent).Args["CurrentValue"].ToString(), eventToProcess.IdKey.TopWindowIdKey as WindowIdKeyDescription);
                MsgEvent initialShowEvent = new MsgEvent(eventToProcess.OccurredAt, generatedDescription, MsgEventTypes.InitialShow.ToString(), null);
                MsgEvent activatedEvent = new MsgEvent(eventToProcess.OccurredAt, generatedDescription, MsgEventTypes.ActivateStateChange.ToString(), activatedEventContent);

                // The new record must exist before it is activated, because
                // ActivateStateChangeHandler looks it up by key.
                InitialShowHandler(initialShowEvent);
                ActivateStateChangeHandler(activatedEvent);
            }
        }

        /// <summary>
        /// Moves the open record into the batch and frees the key. The key must be present in the
        /// open records.
        /// </summary>
        private void WindowDestroyedHandler(MsgEvent eventToProcess)
        {
            PEPWindowTrackingRecord pepRecord = m_windowOpenRecordDict[eventToProcess.IdKey.Key] as PEPWindowTrackingRecord;

            m_aggregatedWindowList.Add(pepRecord);

            m_windowOpenRecordDict.Remove(eventToProcess.IdKey.Key);

            m_windowTrackingTraceSource.TraceDebug(" Window destroy signal for " + eventToProcess.IdKey.Id);

            // Saves when the batch holds more than 10 records, which happens when the 11th is
            // added, then starts a new batch.
            if(m_aggregatedWindowList.Count > 10)
            {
                m_TrackingService.SaveWindowTrackingData(m_aggregatedWindowList);
                m_aggregatedWindowList.Clear();
            }
        }

        #endregion

        #region Extension Methods

        protected override FileInfo[] GetAssemblyExtensions()
        {
            return null;
        }

        protected override void PostComposeExtensions()
        {
            return;
        }

        /// <summary>
        /// Does nothing when the thread has no TLS store. It throws OperationCanceledException only
        /// when cancellation was requested.
        /// </summary>
        protected void ThrowIfEvaluationThreadCancelled()
        {
            TLSStore tsl = ApplicationEventThreadMgr.GetTLSStore();
            CancellationToken ct;

            if(tsl != null)
            {
                ct = tsl.CancelToken;
                bool cancel = ct.IsCancellationRequested;
                if(cancel)
                {
                    tsl.CancelToken.ThrowIfCancellationRequested();
                }
            }
        }

        /// <summary>
        /// Raises EngineReady to every current subscriber, if there are any.
        /// </summary>
        protected virtual void OnEngineReady(EngineEventArgs e)
        {
            if(_observers != null)
            {
                _observers(this, e);
            }
        }

        protected virtual void OnEngineNotReady(EngineEventArgs e)
        {
            if(_notReadObservers != null)
            {
                _notReadObservers(this, e);
            }
        }

        #endregion
    }
}
