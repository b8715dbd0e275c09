/*
 * COM-exposed entry point that builds accounts, users and settings and starts workers through a
 * fluent chain. CreateWorker stores the account and returns the same object as the initializer,
 * and SetUser or SetAnonymous stores the user and returns it as the context. Run or RunSettings
 * then creates and runs a worker from both stored values. Because the account and user are shared
 * instance state, the calls must come in that order, and a later CreateWorker or SetUser replaces
 * what an earlier call stored. The static members write tab-separated trace lines timed by a
 * shared stopwatch.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Sage.Core.Pendo
{
    [Guid("F6BB82B2-7705-4BAA-9103-D4B3DA751015")]
    [ProgId("SageCorePendo10.Factory")]
    [ComDefaultInterface(typeof(IOPFactory))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class OPFactory : IOPFactory, IOPWorkerInitializer, IOPWorkerContext
    {
        internal static readonly int ZzZ = 10000;
        internal static readonly int Zz = 2500;
        internal static readonly int TASK_SLEEP_MS = 100;

        public static readonly string REQUEST_HEADER_API_KEY = "x-app-mirror-apikey";
        public static readonly TraceSwitch TraceLevelSwitch = new TraceSwitch("TraceLevelSwitch", "Application Trace Level Switch");
        internal static readonly Stopwatch Stopwatch = new Stopwatch();

        OPAccount _account;
        OPUser _user;

        OPAccount IOPFactory.CreateAccount(string apiKey, string accountId, string product, string app, int version, string country, string plan, int expires) { return OPAccount.Create(apiKey, accountId, product, app, version, country, plan, expires); }

        OPUser IOPFactory.CreateUser(string id, bool isDemo, bool isNew) { return OPUser.Create(id, isDemo, isNew); }

        OPSettings IOPFactory.CreateSettings() { return OPSettings.Create(); }

        /// <summary>
        /// Only stores the account; no worker exists until Run or RunSettings is called.
        /// </summary>
        IOPWorkerInitializer IOPFactory.CreateWorker(OPAccount account) { _account = account; return this; }

        IOPWorkerContext IOPWorkerInitializer.SetUser(OPUser user) { _user = user; return this; }

        IOPWorkerContext IOPWorkerInitializer.SetAnonymous() { _user = OPUser.CreateAnonymous(); return this; }

        OPWorker IOPWorkerContext.Run() { return OPWorker.Create(_account).SetUser(_user).Run(null); }

        OPWorker IOPWorkerContext.RunSettings(OPSettings settings) { return OPWorker.Create(_account).SetUser(_user).Run(settings); }

        /// <summary>
        /// Static shortcut for the same chain that skips the stored state; user and settings
        /// default to null and are passed on as given.
        /// </summary>
        public static OPWorker RunWorker(OPAccount account, OPUser user = null, OPSettings settings = null) { return OPWorker.Create(account).SetUser(user).Run(settings); }

        public static OPWorker RunWorker(OPWorker instance, OPUser user = null, OPSettings settings = null) { return instance.SetUser(user).Run(settings); }

        /// <summary>
        /// Starts the shared stopwatch whose elapsed milliseconds end every trace line; until this
        /// is called that column reads 0.
        /// </summary>
        public static void WorkerStarting()
        {
            OPFactory.Stopwatch.Start();
            TraceInformation(null, "Trace", "Start");
        }

        public static void WorkerEnding()
        {
            Trace.Flush();
        }

        /// <summary>
        /// Writes eight tab-separated columns: local time, session, module, feature, context,
        /// event, data and elapsed milliseconds.
        /// </summary>
        public static void TraceInteraction(string session, string module, string feature, string ctx, string evt, string data = "") { Trace.TraceInformation(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}", System.DateTime.Now.ToAppMirrorLogger(), session, module, feature, ctx, evt, data, OPFactory.Stopwatch.ElapsedMilliseconds)); }

        /// <summary>
        /// With null args the session, name and id columns are left empty.
        /// </summary>
        public static void TraceInformation(OPGuideEventArgs args, string ctx, string evt, string data = "") { Trace.TraceInformation(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}", System.DateTime.Now.ToAppMirrorLogger(), args?.Session, args?.Name, args?.Id, ctx, evt, data, OPFactory.Stopwatch.ElapsedMilliseconds)); }

        public static void TraceError(OPGuideEventArgs args, string ctx, string evt, string data = "") { Trace.TraceError(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}", System.DateTime.Now.ToAppMirrorLogger(), args?.Session, args?.Name, args?.Id, ctx, evt, data, OPFactory.Stopwatch.ElapsedMilliseconds)); }

        public static void TraceWriteLineIf(bool condition, OPGuideEventArgs args, string ctx, string evt, string data = "")
        {
            if (condition) TraceInformation(args, ctx, evt, data);
        }
    }
}
