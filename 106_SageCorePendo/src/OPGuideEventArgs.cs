/*
 * Carries one guide's data and its window between the worker and the host. It can be built from a
 * guide URL whose path gives the module and feature and whose query gives the guide fields. It
 * then serves as the event arguments for dismiss, ready, action, step, move and resize
 * notifications. Each On method stores its values before raising the matching event, and traces
 * any exception a handler throws instead of passing it on. Its Dismissed flag is what guide-event
 * collections use to decide which events to keep.
 */
using Sage.Core.Pendo.Properties;
using System;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;

namespace Sage.Core.Pendo
{
    [Guid("184D209C-53A9-4707-8FDD-5B08E04673F6")]
    [ComDefaultInterface(typeof(IOPGuideEventArgs))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class OPGuideEventArgs : EventArgs, IOPGuideEventArgs
    {
        #region IOPGuideEventArgs

        /// <summary>
        /// Appending "" returns an empty string rather than null when Guide or the value is
        /// missing.
        /// </summary>
        public string Id { get { return Guide?.Id + ""; } }

        public string Module { get { return Guide?.Module + ""; } }

        public string Feature { get { return Guide?.Feature + ""; } }

        public string Name { get { return Guide?.Name + ""; } }

        public string Kind { get { return Guide?.Kind + ""; } }

        public int Steps { get { return Guide?.Steps ?? 0; } }

        public string LaunchMethod { get { return Guide?.LaunchMethod + ""; } }

        public bool AutoHeight { get { return Guide?.AutoHeight ?? false; } }

        public int Width { get { return Guide?.Width ?? 0; } }

        public int Height { get { return Guide?.Height ?? 0; } }

        /// <summary>
        /// Looks up a raw guide entry by plain name, so the "guide_" prefix is added for the
        /// caller; a missing value comes back as "".
        /// </summary>
        public string TryGetValue(string name) { return Guide?.TryGetValue(name) + ""; }

        public int ClientWindowHandle
        {
            get
            {
                // Returns 0 when no client window is set.
                var h = ClientWindow;
                return (h == null) ? 0 : h.Handle.ToInt32();
            }
        }

        #endregion

        public bool Dismissed { get; internal set; }

        public string RequestUrl { get; private set; }

        public string Url { get; private set; }

        public string Action { get; private set; }

        public int Step { get; private set; }

        public OPGuide Guide { get; private set; }

        public string WindowTitle { get; set; }

        public bool WindowSizable { get; set; }

        public bool WindowModeless { get; set; }

        public int WindowLocationX { get; private set; }

        public int WindowLocationY { get; private set; }

        /// <summary>
        /// Goes through OnMoveWindow, so the stored location changes and MoveWindow is raised.
        /// </summary>
        public void SetWindowLocation(int x, int y)
        {
            OnMoveWindow(x, y);
        }

        public int WindowSizeWidth { get; private set; }

        public int WindowSizeHeight { get; private set; }

        public void SetWindowSize(int w, int h)
        {
            OnSizeWindow(w, h);
        }

        /// <summary>
        /// True for a guide with more than one step or whose kind matches the walkthrough resource
        /// string; for example, Steps 3 alone is enough.
        /// </summary>
        public bool IsWalkthrough { get { return Guide.Steps > 1 || Guide.Kind.EqualsInvariant(Resources.GUIDE_KIND_WALKTHROUGH); } }

        /// <summary>
        /// Uses the same "module+feature" form as OPEvent keys, so events and guide arguments can
        /// be matched.
        /// </summary>
        public string Key { get { return CreateKey(Module, Feature); } }

        public string ApiKey { get; }

        public IWin32Window ClientWindow { get; set; }

        public bool HasClientWindowHandle { get { return ClientWindow != null && ClientWindow.Handle != IntPtr.Zero; } }

        public IWin32Window OwnerWindow { get; set; }

        public bool HasOwnerHandle { get { return OwnerWindow != null && OwnerWindow.Handle != IntPtr.Zero; } }

        public string CId { get; set; }

        public bool IsQUATATRA { get; set; }

        public string Session { get; }

        public override string ToString()
        {
            return Url;
        }

        /// <summary>
        /// For example, ("Sales", "Invoice") gives "Sales+Invoice", and when feature.Something() is
        /// false the key is just "Sales".
        /// </summary>
        internal static string CreateKey(string module, string feature) { return feature.Something() ? module + "+" + feature : module; }

        public static OPGuideEventArgs Create(OPWorker worker, string guideId, string module, string feature = "", Uri url = null)
        {
            return new OPGuideEventArgs(worker, guideId, module, feature, url);
        }

        internal static OPGuideEventArgs Create(OPWorker worker, Uri url)
        {
            // Segment 0 is "/", so for the path "/Sales/Invoice" segment 1 ("Sales/") gives the
            // module and segment 2 ("Invoice") the feature. Missing segments give empty strings.
            var module = (url.Segments.Length >= 2) ? url.Segments[1].Replace("/", "") : "";
            var feature = (url.Segments.Length >= 3) ? url.Segments[2].Replace("/", "") : "";
            var query = HttpUtility.ParseQueryString(url.Query);

            var id = query.TryGetValue("pendo");
            var name = query.TryGetValue("name");
            var kind = query.TryGetValue("kind");
            var launchMethod = query.TryGetValue("launch_method");
            var autoHeight = query.TryGetBoolValue("auto_height");
            var steps = query.TryGetIntValue("steps");
            var height = query.TryGetIntValue("height");
            var width = query.TryGetIntValue("width");

            var e = Create(worker, id, module, feature, url);
            e.Guide.Name = name;
            e.Guide.Kind = kind;
            e.Guide.Steps = steps;
            e.Guide.LaunchMethod = launchMethod;
            e.Guide.AutoHeight = autoHeight;
            e.Guide.Width = width;
            e.Guide.Height = height;

            // Every "var_" parameter is copied into the guide without its prefix, so "var_x"
            // becomes guide entry "x". This must run before the window settings below, which read
            // such entries.
            foreach (var i in query.FindKeyStartsWith("var_")) e.Guide.Add(i.Substring("var_".Length), query.TryGetValue(i));

            e.WindowTitle = e.Guide.WindowTitle;
            e.WindowModeless = e.Guide.ModelessGuideRequested;
            e.WindowSizable = e.Guide.SizableGuideRequested;
            return e;
        }

        /// <summary>
        /// The worker supplies the API key and session, and the guide starts with only its id,
        /// module and feature; the URL-based Create fills in the rest.
        /// </summary>
        private OPGuideEventArgs(OPWorker worker, string guideId, string module, string feature = "", Uri url = null)
        {
            ApiKey = worker.ApiKey;
            Session = worker.Session;
            // RequestUrl keeps the URL these arguments came from, while UpdateUrl later changes
            // only Url.
            RequestUrl = Url = (url != null) ? url.ToString() : null;
            Guide = new OPGuide(guideId, module, feature);
        }

        internal OPGuideEventArgs UpdateUrl(Uri url)
        {
            Url = url.ToString();
            return this;
        }

        internal bool IsGuideAction { get { return Action.Something(); } }

        /// <summary>
        /// Once OnGuideAction has set an action, these arguments stop counting as a guide request.
        /// </summary>
        internal bool IsGuideRequest { get { return Id.Something() && !IsGuideAction; } }

        public event EventHandler GuideAction;
        public void OnGuideDismiss(bool dontShowAgain)
        {
            try
            {
                // Dismissed holds the don't-show-again choice, and OPGuideEvents.Clear(true) keeps
                // only events that have it set.
                Dismissed = dontShowAgain;
                if (GuideDismiss != null) GuideDismiss(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }
        public event EventHandler GuideDismiss;
        public void OnGuideReady()
        {
            try
            {
                // A guide that becomes ready again clears any earlier dismissal.
                Dismissed = false;
                if (GuideReady != null) GuideReady(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }
        public event EventHandler GuideReady;
        public void OnGuideAction(string action)
        {
            try
            {
                Action = action;
                if (GuideAction != null) GuideAction(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        public event EventHandler WindowMoved;
        /// <summary>
        /// Records a move that has already happened, whereas OnMoveWindow asks for one; both update
        /// the same location properties.
        /// </summary>
        public void OnWindowMoved(int x, int y)
        {
            try
            {
                WindowLocationX = x;
                WindowLocationY = y;
                if (WindowMoved != null) WindowMoved(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        public event EventHandler WindowResized;
        /// <summary>
        /// Reports a resize that has happened; OnSizeWindow is the request counterpart and writes
        /// the same size properties.
        /// </summary>
        public void OnWindowResized(int w, int h)
        {
            try
            {
                WindowSizeWidth = w;
                WindowSizeHeight = h;
                if (WindowResized != null) WindowResized(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        public event EventHandler MoveWindow;
        /// <summary>
        /// Called by SetWindowLocation. The location is set first, so handlers read the new values
        /// through WindowLocationX and WindowLocationY when the event fires.
        /// </summary>
        public void OnMoveWindow(int x, int y)
        {
            try
            {
                WindowLocationX = x;
                WindowLocationY = y;
                if (MoveWindow != null) MoveWindow(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        public event EventHandler SizeWindow;
        public void OnSizeWindow(int w, int h)
        {
            try
            {
                WindowSizeWidth = w;
                WindowSizeHeight = h;
                if (SizeWindow != null) SizeWindow(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }

        public event EventHandler GuideStep;
        /// <summary>
        /// Step is stored before GuideStep fires, so handlers can read the current step.
        /// </summary>
        public void OnGuideStep(int step)
        {
            try
            {
                Step = step;
                if (GuideStep != null) GuideStep(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }
    }
}
