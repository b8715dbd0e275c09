using System.Windows.Forms;

namespace Sage.Core.Pendo {
	/// <summary>
	/// The designer half of BrowserForm (absent from the first commit): builds the controls, gives the page
	/// its scripting object and joins the form's handlers to the form and the browser.
	/// </summary>
	internal partial class BrowserForm {
		public BrowserForm() {
			WorkerScripting = new OPWorkerScripting();
			InitializeComponent();
			webBrowser1.ObjectForScripting = WorkerScripting;

			this.FormClosing += BrowserForm_FormClosing;
			webBrowser1.Navigating += WebBrowser1_Navigating;
			webBrowser1.Navigated += WebBrowser1_Navigated;
			// Script errors are raised by the loaded document's window.
			webBrowser1.DocumentCompleted += (s, e) => {
				if (webBrowser1.Document?.Window != null) {
					webBrowser1.Document.Window.Error -= WebBrowser1_Error;
					webBrowser1.Document.Window.Error += WebBrowser1_Error;
				}
			};
			// The native control's BeforeNavigate2 (it sees the request headers) exists once the ActiveX
			// browser is created; a browser engine without ActiveX has none.
			webBrowser1.HandleCreated += (s, e) => {
				if (webBrowser1.ActiveXInstance != null) {
					webBrowser1.SHDocVwEvents.BeforeNavigate2 += Wbevents_BeforeNavigate2;
				}
			};
		}
	}
}
