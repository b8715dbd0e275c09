/*
 * A COM-visible worker that accepts module and feature interactions and guide requests, and
 * forwards guide lifecycle events to host callers. Create builds it for an account, SetUser sets
 * the user and clears the guide cache and CID registry, and Run starts a background STA thread
 * that hosts a BrowserForm message loop. Queue methods build OPEvents, register their CIDs, and
 * either replay a cached guide or add the event to WorkerQueue. The worker thread drains that
 * queue, showing guide requests and passing other events to the browser form as URLs. Guide events
 * are marshalled to MainUI's thread through BeginInvoke, and each raised event is traced.
 */
using System;
using System.Diagnostics;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Sage.Core.Pendo.Properties;

namespace Sage.Core.Pendo
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IOPWorker))]
    [ComSourceInterfaces(typeof(IOPWorkerEvents))]
    [GuidAttribute("A0535577-3E79-4361-AEB8-6A9D55DC9A3B")]
    public class OPWorker : IDisposable, IOPWorker
    {
        #region Declarations
        #region Private Declarations

        /// <summary>
        /// Null until Run; until then IsDebug and IsStaged read false and Mode reads "".
        /// </summary>
        OPSettings _Settings;

        /// <summary>
        /// Its handle is created in the constructor, so BeginInvoke runs work on the thread that
        /// built the worker; that thread needs a message loop for the queued calls to run.
        /// </summary>
        internal Control MainUI { get; } = new Control();

        /// <summary>
        /// Thread for creating Browsers and Guides
        /// </summary>

        readonly Thread _Worker;

        /// <summary>
        /// The Private Name of the AppMirror Server
        /// </summary>

        string _AppMirrorHost;

        #endregion
        #region Public Declarations

        public static OPWorker Create(OPAccount account)
        {
            return new OPWorker(account);
        }

        internal OPWorkerQueue WorkerQueue { get; }

        internal OPWorkerCIDs WorkerCIDs { get; }

        ///<summary>
        /// ShutDown IN PROGRESS
        ///</summary> 

        internal bool Disposing { get; private set; }

        /// <summary>
        /// Cache of guide args keyed by event key; QueueInteraction replays entries found here
        /// instead of queueing the interaction again.
        /// </summary>
        public OPGuideEvents QUATATRAGuides { get; } = new OPGuideEvents();

        /// <summary>
        /// Every guide event below is raised through MainUI.BeginInvoke, so handlers run on
        /// MainUI's thread after the On... method has returned, and their exceptions are traced
        /// rather than passed back.
        /// </summary>
        public event GuideEventHandler ShowGuide;

        public event GuideEventHandler QUATATRAGuide;

        public event GuideEventHandler GuideAction;

        public event GuideEventHandler GuideStep;

        public event GuideEventHandler GuideDismiss;

        public event GuideEventHandler GuideMove;

        public event GuideEventHandler GuideResize;

        #endregion        
        #endregion
        #region Constructors
        private OPWorker(OPAccount account)
        {
            Account = account;

            WorkerQueue = new OPWorkerQueue(this);
            WorkerCIDs = new OPWorkerCIDs();

            // The thread is only built here; Run starts it once an account and user with ids
            // exist.
            _Worker = new Thread(AppMirror_DoWork);
            // Set before start; the thread runs Application.Run and the browser form, which need a
            // single-threaded apartment.
            _Worker.TrySetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the process alive.
            _Worker.IsBackground = true;
            _Worker.Name = "APP-Mirror";

            this.MainUI.CreateControl();
        }
        #endregion
        #region Public Event Handlers

        internal void OnShowGuide(OPGuideEventArgs args)
        {
            // Observers are attached before ShowGuide is raised, so the guide's action, step,
            // dismiss, move and resize events come back through this worker; handlers receive the
            // args as returned by WorkerCIDs.SyncWith.
            this.MainUI.BeginInvoke(new Action(() => { try { LoadGuideObservers(args); ShowGuide?.Invoke(this, this.WorkerCIDs.SyncWith(args)); } catch (Exception e) { Trace.TraceError(e.ToString()); } finally { OPFactory.TraceInformation(args, "OPWorker", "OnShowGuide", ""); } }));
        }

        internal void OnQUATATRAGuide(OPEvent evt)
        {
            OPGuideEventArgs args;

            // A key already in QUATATRAGuides is not requested again, so each key is added and raised
            // at most once until SetUser clears the cache.
            if (evt.IsGuideRequest && !(QUATATRAGuides.TryGetValue(evt.Key, out args)))
            {
                // The guide URL is updated on the calling thread before the cache add and event
                // are posted to MainUI's thread.
                evt.UpdateGuideUrl(this);

                this.MainUI.BeginInvoke(new Action(() => { try { QUATATRAGuides.Add(evt.Guide); QUATATRAGuide?.Invoke(this, evt.Guide); } catch (Exception e) { OPFactory.TraceError(evt.Guide, "OPWorker", "OnQUATATRAGuide", e.ToString()); } finally { OPFactory.TraceInformation(evt.Guide, "OPWorker", "OnQUATATRAGuide", ""); } }));
            }
        }

        internal void OnGuideAction(OPGuideEventArgs args)
        {
            // Actions that queue a new interaction are handled here and are not raised as
            // GuideAction.
            if (IsWorkerAction(args))
            {
                OPFactory.TraceInformation(args, "OPWorker", "IsWorkerAction", args.Action);
                return;
            }

            this.MainUI.BeginInvoke(new Action(() => { try { GuideAction?.Invoke(this, args); } catch (Exception e) { Trace.TraceError(e.ToString()); } finally { OPFactory.TraceInformation(args, "OPWorker", "OnGuideAction", args.Action); } }));
        }

        internal void OnGuideStep(OPGuideEventArgs args)
        {
            this.MainUI.BeginInvoke(new Action(() => { try { GuideStep?.Invoke(this, args); } catch (Exception e) { Trace.TraceError(e.ToString()); } finally { OPFactory.TraceInformation(args, "OPWorker", "OnGuideStep", args.Step.ToString()); } }));
        }

        internal void OnGuideDismiss(OPGuideEventArgs args)
        {
            // The cache and CID registry are updated at once on the calling thread; detaching
            // observers and raising GuideDismiss wait for MainUI's thread.
            QUATATRAGuides.SyncWith(args);
            WorkerCIDs.UnRegister(args);

            this.MainUI.BeginInvoke(new Action(() => { try { UnloadGuideObservers(args); GuideDismiss?.Invoke(this, args); } catch (Exception e) { Trace.TraceError(e.ToString()); } finally { OPFactory.TraceInformation(args, "OPWorker", "OnGuideDismiss", string.Format("Dismissed:{0}", args.Dismissed)); } }));
        }

        internal void OnGuideMove(OPGuideEventArgs args)
        {
            this.MainUI.BeginInvoke(new Action(() => { try { GuideMove?.Invoke(this, args); } catch (Exception e) { Trace.TraceError(e.ToString()); } finally { OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, args, "OPWorker", "OnGuideMove", string.Format("{0},{1}", args.WindowLocationX, args.WindowLocationY)); } }));
        }

        internal void OnGuideResize(OPGuideEventArgs args)
        {
            this.MainUI.BeginInvoke(new Action(() => { try { GuideResize?.Invoke(this, args); } catch (Exception e) { Trace.TraceError(e.ToString()); } finally { OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, args, "OPWorker", "OnGuideResize", string.Format("{0},{1}", args.WindowSizeWidth, args.WindowSizeHeight)); } }));
        }

        #endregion
        #region Public Attributes        

        public OPAccount Account { get; }

        public OPUser User { get; private set; }

        #endregion
        #region Public Methods

        public OPWorker SetUser(OPUser user)
        {
            // A null user becomes an anonymous user, so User is never null after this call.
            this.User = user ?? OPUser.CreateAnonymous();

            // The guide cache and CID registry belong to a user and are reset on every user
            // change.
            this.QUATATRAGuides.Clear(true);
            this.WorkerCIDs.Clear();

            return this;
        }

        public OPWorker SetUser(OPUser user, bool resetWithQUATATRA)
        {
            this.SetUser(user);

            // Also clears pending queued events; what resetWithQUATATRA changes is decided inside
            // OPWorkerQueue.Clear.
            this.WorkerQueue.Clear(resetWithQUATATRA);

            return this;
        }

        public void QueueInteraction(string module)
        {
            this.QueueModuleInteraction(module);
        }

        public void QueueInteraction(string module, string feature)
        {
            this.QueueFeatureInteraction(module, feature);
        }

        public void QueueModuleInteraction(string module, string cid = "")
        {
            this.QueueInteraction(this.CreateEvent(module, "", cid));
        }

        /// <summary>
        /// Up to ten key/value pairs can be attached; pairs with an empty key are dropped in
        /// AddTracking.
        /// </summary>
        public void QueueModuleInteractionWithTracking(string module, string cid, string trackingName, string key0 = "", string value0 = "", string key1 = "", string value1 = "", string key2 = "", string value2 = "", string key3 = "", string value3 = "", string key4 = "", string value4 = "", string key5 = "", string value5 = "", string key6 = "", string value6 = "", string key7 = "", string value7 = "", string key8 = "", string value8 = "", string key9 = "", string value9 = "")
        {
            var interaction = this.CreateEvent(module, "", cid);

            this.AddTracking(interaction, trackingName, key0, value0, key1, value1, key2, value2, key3, value3, key4, value4, key5, value5, key6, value6, key7, value7, key8, value8, key9, value9);

            this.QueueInteraction(interaction);
        }

        public void QueueFeatureInteraction(string module, string feature, string cid = "")
        {
            this.QueueInteraction(this.CreateEvent(module, feature, cid));
        }

        public void QueueFeatureInteractionWithTracking(string module, string feature, string cid, string trackingName, string key0 = "", string value0 = "", string key1 = "", string value1 = "", string key2 = "", string value2 = "", string key3 = "", string value3 = "", string key4 = "", string value4 = "", string key5 = "", string value5 = "", string key6 = "", string value6 = "", string key7 = "", string value7 = "", string key8 = "", string value8 = "", string key9 = "", string value9 = "")
        {
            var interaction = this.CreateEvent(module, feature, cid);

            this.AddTracking(interaction, trackingName, key0, value0, key1, value1, key2, value2, key3, value3, key4, value4, key5, value5, key6, value6, key7, value7, key8, value8, key9, value9);

            this.QueueInteraction(interaction);
        }

        public void QueueInteraction(OPEvent evt)
        {
            // Invalid events are dropped without a trace.
            if (evt.IsValid)
            {
                OPFactory.Stopwatch.Restart();

                // The CID is registered even when the guide is then served from the cache.
                WorkerCIDs.Register(evt);

                OPGuideEventArgs args;

                // On a cache hit the cached args are queued as a guide and the interaction itself
                // is never enqueued.
                if (TryFromQUATATRAGuides(evt, out args))
                {
                    OPFactory.TraceInteraction(evt.Session, evt.Module, evt.Feature, "OPWorker", "Interaction *FROM __QUATATRA__ CACHE*", "");

                    this.QueueGuide(args);

                    return;
                }

                WorkerQueue.Enqueue(evt);
            }
        }

        public void QueueReplay(string url)
        {
            // URLs without the AppMirror scheme are ignored; a URL that does start with it but is
            // malformed makes the Uri constructor throw to the caller.
            if (url.StartsWithInvariant(Resources.APP_MIRROR_SCHEME))
            {
                var args = OPGuideEventArgs.Create(this, new Uri(url));

                OPFactory.Stopwatch.Restart();

                OPFactory.TraceInformation(args, "OPWorker", "Guide *REPLAY*", "");

                this.QueueGuide(args);
            }
        }

        public void QueueGuide(string guideId, string module = "", string feature = "")
        {
            this.QueueGuide(OPGuideEventArgs.Create(this, guideId, module, feature, null));
        }

        public OPWorker Run(OPSettings settings = null)
        {
            // With no settings given, debug, staged and mode come from the current user's Pendo
            // registry key, each read failure giving false or "".
            _Settings = settings ?? new OPSettings(DEBUG(), STAGED(), MODE());

            // The thread is started only once; later calls leave the already started thread as it is.
            if (Account != null && Account.Id.Something() && User != null && User.Id.Something() && (_Worker.ThreadState & System.Threading.ThreadState.Unstarted) != 0)
            {
                _Worker.Start();
            }

            return this;
        }

        public OPEvent CreateEvent(string module, string feature = "", string cid = "")
        {
            return OPEvent.Create(this, module, feature, cid);
        }

        public void Dispose()
        {
            // Only sets the flag read through Disposing; the worker thread is not stopped here.
            Disposing = true;
        }

        bool TryFromQUATATRAGuides(OPEvent evt, out OPGuideEventArgs args)
        {
            // A dismissed cached guide is still returned, but IsQUATATRA is not set on it.
            if (this.QUATATRAGuides.TryGetValue(evt.Key, out args) && !args.Dismissed)
            {
                args.IsQUATATRA = true;
            }

            return args != null;

        }

        internal void QueueGuide(OPGuideEventArgs args)
        {
            OPFactory.Stopwatch.Restart();

            // Guide events are enqueued without the IsValid check that QueueInteraction applies.
            WorkerQueue.Enqueue(this.CreateEvent(args));
        }

        internal void QueueGuide(string url)
        {
            this.QueueGuide(OPGuideEventArgs.Create(this, new Uri(url)));
        }

        internal OPEvent CreateEvent(Uri url)
        {
            return OPEvent.Create(this, OPGuideEventArgs.Create(this, url));
        }
        #endregion
        #region Internal Attributes
        internal string AppMirrorHost
        {
            get
            {
                // Built on first use. Staged adds "staged-" and a mode such as "Beta" adds "beta-"
                // into the {staged} and {mode} placeholders of the resource template. A non-empty
                // LOCAL registry value replaces the result entirely.
                if (_AppMirrorHost.Nothing())
                {
                    var APP_MIRROR_HOST_STAGED = this.IsStaged ? "staged-" : "";
                    var APP_MIRROR_HOST_MODE = this.Mode.Something() ? this.Mode.ToLowerInvariant() + "-" : "";
                    var APP_MIRROR_HOST = Resources.APP_MIRROR_HOST.Replace("{staged}", APP_MIRROR_HOST_STAGED).Replace("{mode}", APP_MIRROR_HOST_MODE);

                    _AppMirrorHost = LOCAL().Something() ? LOCAL() : APP_MIRROR_HOST;
                }

                return _AppMirrorHost;
            }
        }

        internal string ApiKey
        {
            get { return Account?.ApiKey; }
        }

        internal string Session
        {
            get { return User?.Session; }
        }

        internal bool IsDebug
        {
            get { return _Settings?.IsDebug ?? false; }
        }

        /// <summary>
        /// Each of these four helpers opens the Pendo registry key afresh on every call.
        /// </summary>
        private static string LOCAL()
        {
            return Resources.HKEY_PENDO.FromCurrentUser().TryGetValue(Resources.HKEY_PENDO_VALUE_LOCAL);
        }

        private static string MODE()
        {
            return Resources.HKEY_PENDO.FromCurrentUser().TryGetValue(Resources.HKEY_PENDO_VALUE_MODE);
        }

        private static bool DEBUG()
        {
            return Resources.HKEY_PENDO.FromCurrentUser().Something(Resources.HKEY_PENDO_VALUE_DEBUG);
        }

        private static bool STAGED()
        {
            return Resources.HKEY_PENDO.FromCurrentUser().Something(Resources.HKEY_PENDO_VALUE_STAGED);
        }

        bool IsStaged
        {
            get { return _Settings?.IsStaged ?? false; }
        }

        string Mode
        {
            get { return _Settings?.Mode ?? ""; }
        }
        #endregion
        #region Guide Event Handlers

        /// <summary>
        /// The raising args object is used as sender; a sender of any other type becomes null.
        /// </summary>
        private void WindowResizedHandler(object sender, System.EventArgs e)
        {
            this.OnGuideResize(sender as OPGuideEventArgs);
        }

        private void WindowMovedHandler(object sender, System.EventArgs e)
        {
            this.OnGuideMove(sender as OPGuideEventArgs);
        }

        private void GuideDismissHandler(object sender, System.EventArgs e)
        {
            this.OnGuideDismiss(sender as OPGuideEventArgs);
        }

        private void GuideStepHandler(object sender, System.EventArgs e)
        {
            this.OnGuideStep(sender as OPGuideEventArgs);
        }

        private void GuideActionHandler(object sender, System.EventArgs e)
        {
            this.OnGuideAction(sender as OPGuideEventArgs);
        }

        void LoadGuideObservers(OPGuideEventArgs args)
        {
            // Detaching first means that, for ordinary events, showing the same args again leaves
            // one subscription per handler.
            UnloadGuideObservers(args);

            args.GuideAction += this.GuideActionHandler;
            args.GuideStep += this.GuideStepHandler;
            args.GuideDismiss += this.GuideDismissHandler;
            args.WindowMoved += this.WindowMovedHandler;
            args.WindowResized += this.WindowResizedHandler;
        }

        void UnloadGuideObservers(OPGuideEventArgs args)
        {
            args.GuideAction -= this.GuideActionHandler;
            args.GuideStep -= this.GuideStepHandler;
            args.GuideDismiss -= this.GuideDismissHandler;
            args.WindowMoved -= this.WindowMovedHandler;
            args.WindowResized -= this.WindowResizedHandler;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// For an action that starts with the queue-interaction prefix and is split on '/', segment
        /// 1 is the module and an optional segment 2 is passed as the feature. For example,
        /// segments [prefix, Sales, Print] queue module "Sales" with feature "Print". With fewer
        /// than two segments nothing is queued and false is returned, so the action is raised
        /// normally.
        /// </summary>
        bool IsWorkerAction(OPGuideEventArgs args)
        {
            if (args.Action.StartsWithInvariant(Resources.APP_MIRROR_ACTION_QUEUE_INTERACTION))
            {
                var module = args.Action.Split('/');

                if (module.Length >= 2)
                {
                    var guide = module[1];

                    if (module.Length >= 3)
                    {
                        var cid = module[2];
                        QueueInteraction(guide, cid);
                    }
                    else
                    {
                        QueueInteraction(guide);
                    }

                    return true;
                }
            }

            return false;
        }

        void AddTracking(OPEvent interaction, string trackingName, string key0 = "", string value0 = "", string key1 = "", string value1 = "", string key2 = "", string value2 = "", string key3 = "", string value3 = "", string key4 = "", string value4 = "", string key5 = "", string value5 = "", string key6 = "", string value6 = "", string key7 = "", string value7 = "", string key8 = "", string value8 = "", string key9 = "", string value9 = "")
        {
            // An empty tracking name falls back to the interaction's key; a pair with a value of
            // "" but a non-empty key is still added.
            var track = new OPTrack(trackingName.Something() ? trackingName : interaction.Key);

            if (key0.Something()) track.Add(key0, value0);
            if (key1.Something()) track.Add(key1, value1);
            if (key2.Something()) track.Add(key2, value2);
            if (key3.Something()) track.Add(key3, value3);
            if (key4.Something()) track.Add(key4, value4);
            if (key5.Something()) track.Add(key5, value5);
            if (key6.Something()) track.Add(key6, value6);
            if (key7.Something()) track.Add(key7, value7);
            if (key8.Something()) track.Add(key8, value8);
            if (key9.Something()) track.Add(key9, value9);

            interaction.AddTracking(track);
        }

        OPEvent CreateEvent(OPGuideEventArgs args)
        {
            return OPEvent.Create(this, args);
        }

        [STAThread]
        private void AppMirror_DoWork()
        {
            // The form is created on this STA thread, which then owns it and runs its message loop
            // below.
            var BrowserContainer = new BrowserForm(this);

            WorkerQueue.Changed += (s, a) =>
            {
                // Drains the whole queue on each change; a failing event is traced and the loop
                // goes on with the next one.
                while (WorkerQueue.Count != 0)
                {
                    try
                    {
                        OPEvent evt;

                        if (WorkerQueue.TryDequeue(out evt))
                        {
                            // Guide requests are shown through OnShowGuide, which marshals to
                            // MainUI; any other event becomes a URL that the browser form
                            // processes.
                            if (evt.IsGuideRequest)
                                this.OnShowGuide(evt.UpdateGuideUrl(this));
                            else
                                BrowserContainer.Process(evt.CreateUrl(this));
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError(e.ToString());
                    }
                }
            };

            // Drains events queued before this thread started, when no handler was yet attached to
            // Changed.
            WorkerQueue.OnChanged();

            // Blocks this thread in the form's message loop until the form closes.
            Application.Run(BrowserContainer);
        }
        #endregion
    }
}
