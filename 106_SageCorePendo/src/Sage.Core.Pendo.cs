/*
 * A hidden form hosts a web browser control and loads queued URLs into it one at a time. Process
 * adds URLs to RequestQueue. A long-running task then loops WhenReady and DequeueNext: it waits
 * while Waiting is set, then takes the head of the queue and navigates to it on the UI thread with
 * the API key header. Waiting is cleared by the script's GuideReady event or by a timeout. The
 * loop ends once the worker is disposing, the queue is empty and nothing is awaited.
 * PendoWebBrowser swaps in a site that answers message and help requests from the page itself.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;
using SHDocVw;

namespace Sage.Core.Pendo {
	internal partial class BrowserForm
		: Form {
		/// <summary>
		/// Set before each navigation and cleared by GuideReady or by the WhenReady timeout. It is
		/// read and written both by the throttling task and by event handlers.
		/// </summary>
		private bool		Waiting;
		/// <summary>
		/// True when the current request's fragment contains the QUATATRA module name. It makes
		/// WhenReady use ZzZ instead of Zz as the timeout.
		/// </summary>
		private bool		ContextQUATATRA;
		/// <summary>
		/// A request stays at the head until DequeueNext removes it, so Process and DequeueNext
		/// both peek at the same entry.
		/// </summary>
		private readonly	OPQueue<Uri>	RequestQueue = new OPQueue<Uri>();

		/// <summary>
		/// Wires the script callbacks to this form and the worker, then starts the throttling loop,
		/// which runs for the rest of the worker's life.
		/// </summary>
		public BrowserForm(OPWorker worker)
			: this() {
			Worker = worker;

			// Ends the current wait early, so the next queued request can load without hitting the
			// timeout.
			WorkerScripting.GuideReady += (object s, string data) => {
				Waiting = false;
			};
			WorkerScripting.ShowGuideRequest += (object s, string url) => {
				worker.QueueGuide(url);
			};
			// Wraps the notified URL in a worker event and raises it through the worker.
			WorkerScripting.QUATATRAGuideNotification += (object s, string url) => {
				var e = worker.CreateEvent(new Uri(url));
				worker.OnQUATATRAGuide(e);
			};

			this.BindingContextChanged += (object s, EventArgs e) => {
				ShowAppMirrorStateForm(Worker.IsDebug);
			};
			// Outside debug mode, any attempt to show the form hides it again.
			this.VisibleChanged += (object s, EventArgs e) => {
				if (Visible && !Worker.IsDebug) {
					ShowAppMirrorStateForm(false);
				}
			};
			// LongRunning is used because the loop blocks its thread with Sleep calls until the
			// worker is disposed.
			Task.Factory.StartNew(Throttling, TaskCreationOptions.LongRunning);
		}

		protected override bool ShowWithoutActivation {
			get { return true; }
		}

		internal OPWorkerScripting WorkerScripting { get; }

		private OPWorker Worker { get; }

		private string ApiKey {
			get { return Worker.Account.ApiKey; }
		}

		/// <summary>
		/// All three must hold, so queued requests and a pending page still finish after disposal
		/// begins.
		/// </summary>
		private bool AllDone {
			get { return Worker.Disposing && RequestQueue.IsEmpty && !Waiting; }
		}

		/// <summary>
		/// Only the head of the queue is checked for duplicates. With queue [A, B], Process(A) is
		/// ignored but Process(B) adds a second B. The trace masks the key and logs only the
		/// fragment unless tracing is verbose.
		/// </summary>
		public void Process(Uri url) {
			Uri uri;
			if (!RequestQueue.TryPeek(out uri) || (uri.OriginalString != url.OriginalString)) {
				RequestQueue.Enqueue(url);
			} else {
				OPFactory.TraceInformation(null, "BrowserForm", "Process ignored! Already queued.", "[" + OPFactory.REQUEST_HEADER_API_KEY + ": ***] " + ((OPFactory.TraceLevelSwitch.TraceVerbose) ? url.OriginalString : url.Fragment.ToString()));
			}
		}

		/// <summary>
		/// Debug mode shows the form normally and in the taskbar. Otherwise it stays hidden and
		/// minimized.
		/// </summary>
		private void ShowAppMirrorStateForm(bool debug) {
			ShowInTaskbar = Visible = debug;
			WindowState = ((debug) ? FormWindowState.Normal : FormWindowState.Minimized);
			OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, null, "BrowserForm", "ShowAppMirrorStateForm", string.Format("DEBUG:{0} ShowInTaskbar:{1} Visible:{2}", debug, ShowInTaskbar, Visible));
		}

		private void Throttling() {
			OPFactory.WorkerStarting();
			while (!AllDone) {
				WhenReady(DequeueNext);
			}
			OPFactory.WorkerEnding();
		}

		/// <summary>
		/// Polls every TASK_SLEEP_MS while a page is pending. It forces Waiting off after ZzZ ms
		/// for ContextQUATATRA requests or Zz ms otherwise, then runs work whether or not the page
		/// answered.
		/// </summary>
		private void WhenReady(Action work) {
			if (Waiting) {
				OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, null, "BrowserForm", "WhenReady", "Waiting");

				var timer = new Stopwatch();
				timer.Start();
				while (Waiting) {
					System.Threading.Thread.Sleep(OPFactory.TASK_SLEEP_MS);
					if (timer.ElapsedMilliseconds > ((ContextQUATATRA) ? OPFactory.ZzZ : OPFactory.Zz)) {
						Waiting = false;
					}
				}
				OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, null, "BrowserForm", "WhenReady", "Ready");
			}
			work();
		}

		/// <summary>
		/// Polls until something is queued or the worker is disposing, blocking the Throttling task meanwhile.
		/// </summary>
		private bool Dequeuing() {
			if (RequestQueue.Count == 0) {
				OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, null, "BrowserForm", "Dequeuing", "Waiting");

			    while (RequestQueue.Count == 0 && !Worker.Disposing) {
					System.Threading.Thread.Sleep(OPFactory.TASK_SLEEP_MS);
			    }
				OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, null, "BrowserForm", "Dequeuing", "Ready");
			}
			return RequestQueue.Count != 0;
		}

		/// <summary>
		/// Loads the next request, or with nothing queued leaves Waiting false so AllDone can end
		/// the loop.
		/// </summary>
		private void DequeueNext() {
			// Waiting is set before navigating, so the next pass waits for this page. Dequeuing
			// returns false only when the worker is disposing with nothing queued.
			Waiting = Dequeuing();
			if (Waiting) {
				Uri uri;
				if (RequestQueue.TryPeek(out uri)) {
					var fragment0 = uri?.Fragment;
					// The control belongs to the UI thread, so its current URL is read through
					// Invoke when called from the throttling task.
					var fragment1 = InvokeRequired ? (string)Invoke(new Func<string>(() => webBrowser1.Url?.Fragment)) : webBrowser1.Url?.Fragment;
					// If the browser already shows the head's fragment, only navigating to that
					// fragment would not reload the page. The URL is sent with its fragment
					// replaced by "#", and the request stays queued for the next pass.
					if (fragment0 == fragment1 && !string.IsNullOrEmpty(fragment0)) {
						var url = new Uri(uri.OriginalString.Replace(uri.Fragment, "#"));
						Navigate2(url);
						return;
					}
				}

				uri = RequestQueue.Dequeue();
				// This flag decides which timeout the next WhenReady uses for this page.
				ContextQUATATRA = uri.Fragment.Contains(Core.Pendo.Properties.Resources.DEFAULT_QUATATRA_MODULE);
				Navigate2(uri);
			}
		}

		/// <summary>
		/// Re-enters itself on the UI thread when needed. The API key travels as an extra request
		/// header on each navigation.
		/// </summary>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		private void Navigate2(Uri url) {
			if (InvokeRequired) {
				Invoke(new Action<Uri>(Navigate2), url);
				return;
			}
			OPFactory.TraceInformation(null, "BrowserForm", "NavigateTo", "[" + OPFactory.REQUEST_HEADER_API_KEY + ": ***] " + ((OPFactory.TraceLevelSwitch.TraceVerbose) ? url.OriginalString : url.Fragment.ToString()));
			webBrowser1.Navigate(url, "", null, OPFactory.REQUEST_HEADER_API_KEY + ": " + ApiKey);
		}

		/// <summary>
		/// Any navigation that arrives with empty headers is logged and cancelled in
		/// BeforeNavigate2.
		/// </summary>
		private bool CanNavigateWith(string headers) {
			if (string.IsNullOrEmpty(headers)) {
				OPFactory.TraceError(null, "BrowserForm", "NavigateTo", "ApiKey HEADER missing!");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Cancels every URL for which IsAppMirrorCustom returns true.
		/// </summary>
		private bool CanNavigateTo(Uri url) {
			OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, null, "webBrowser1", "Navigating", $"{url.OriginalString} : Waiting = {Waiting}");
			return !url.IsAppMirrorCustom();
		}

		private void NavigatedTo(Uri url) {
			OPFactory.TraceWriteLineIf(OPFactory.TraceLevelSwitch.TraceVerbose, null, "webBrowser1", "Navigated", url.OriginalString ?? "");
		}

		/// <summary>
		/// Closing is cancelled and the form is only hidden, so the browser and the throttling loop
		/// stay alive.
		/// </summary>
		private void BrowserForm_FormClosing(object sender, FormClosingEventArgs e) {
			e.Cancel = true;
			ShowAppMirrorStateForm(false);
		}

		/// <summary>
		/// Marks page script errors as handled.
		/// </summary>
		private void WebBrowser1_Error(object sender, HtmlElementErrorEventArgs e) {
			e.Handled = true;
		}

		private void Wbevents_BeforeNavigate2(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel) {
			Cancel = !CanNavigateWith(Headers?.ToString());
		}

		private void WebBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e) {
			e.Cancel = !CanNavigateTo(e.Url);
		}

		private void WebBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e) {
			NavigatedTo(e.Url);
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserForm));
			this.webBrowser1 = new Sage.Core.Pendo.PendoWebBrowser(this.components);
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.AllowWebBrowserDrop = false;
			this.webBrowser1.CausesValidation = false;
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.Margin = new System.Windows.Forms.Padding(0);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(23, 23);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScriptErrorsSuppressed = true;
			this.webBrowser1.Size = new System.Drawing.Size(784, 693);
			this.webBrowser1.TabIndex = 0;
			this.webBrowser1.Url = new System.Uri("about:blank", System.UriKind.Absolute);
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			// 
			// BrowserForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CausesValidation = false;
			this.ClientSize = new System.Drawing.Size(784, 693);
			this.Controls.Add(this.webBrowser1);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BrowserForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
			this.Text = "Sage.PENDO.AppMirror";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.ResumeLayout(false);

		}

		#endregion

		#region System.ComponentModel.IContainer components

		private System.ComponentModel.IContainer components;
		private PendoWebBrowser webBrowser1;

		#endregion
	}

	[SuppressMessage("Microsoft.Maintainability", "CA1506: Avoid excessive class coupling", Justification = "Need to include many types.")]
	public class PendoWebBrowser
		: WebBrowser {

		#region Constructors

		public PendoWebBrowser() {
			InitializeComponent();
		}

		/// <summary>
		/// Adding to the container lets the owning form dispose this control along with its
		/// components.
		/// </summary>
		public PendoWebBrowser(IContainer container) {
			container.Add(this);
			InitializeComponent();
		}

		#endregion

		[SuppressMessage("Microsoft.Maintainability", "CA1506: Avoid excessive class coupling", Justification = "Need to include many types.")]
		protected class PendoWebBrowserSite
			: WebBrowserSite, IDocHostShowUI {
			private readonly PendoWebBrowser host;

			public PendoWebBrowserSite(PendoWebBrowser host)
				: base(host) {
				this.host = host;
			}

			/// <summary>
			/// Returns 0 with result 0, so the browser treats the page's message box as already
			/// handled.
			/// </summary>
			public int ShowMessage(IntPtr hwnd, string lpstrText, string lpstrCaption, int dwType, string lpstrHelpFile, int dwHelpContext, out int lpResult) {
				lpResult = 0;
				return 0;
			}

			public int ShowHelp(IntPtr hwnd, string pszHelpFile, int uCommand, int dwData, POINT ptMouse, object pDispatchObjectHit) {
				return 0;
			}
		}

		// Get an Events interface
		public DWebBrowserEvents2_Event SHDocVwEvents => (DWebBrowserEvents2_Event)ActiveXInstance;

		/// <summary>
		/// Makes the control use PendoWebBrowserSite, which supplies the IDocHostShowUI answers
		/// above.
		/// </summary>
		protected override WebBrowserSiteBase CreateWebBrowserSiteBase() {
			return new PendoWebBrowserSite(this);
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code

		private IContainer components;

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AllowWebBrowserDrop = false;
			this.ScriptErrorsSuppressed = true;
			this.WebBrowserShortcutsEnabled = false;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
