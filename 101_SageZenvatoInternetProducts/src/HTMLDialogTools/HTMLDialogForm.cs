/*
 * A modal Windows Forms dialog that hosts a WebBrowser and tracks itself in a static field, so
 * other code reaches it through CurrentInstance; the constructor sets that field and Dispose(true)
 * clears it. Retry, CloseActiveBrowser, ShowDialog and NavigateToLocalErrorPage each reset
 * m_bAllowClose to true before acting. When that flag is false, a close attempt raises
 * CloseRequest, and the close is cancelled unless a handler turns the flag back on. Once the form
 * has closed, the browser is stopped, its authentication cache and cookies are cleared, and it is
 * parked on about:blank. While a page is loading the cursor shows as busy, and the window title
 * follows the page title.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.InternetProducts.HTMLDialogTools
{
	[ComVisible(false)]
	internal class HTMLDialogForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the most recently constructed form, because each constructor overwrites it.
		/// </summary>
		static private HTMLDialogForm s_Instance;

		private VoidDelegate m_CloseRequest;

		/// <summary>
		/// Starts true, so the form can be closed until something sets AllowWindowClose to false.
		/// </summary>
		private bool m_bAllowClose = true;
		private System.Windows.Forms.WebBrowser webBrowser1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private string m_sErrorPage = string.Empty;
		private string m_sUrl = string.Empty;

		public HTMLDialogForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			if(!DesignMode)
				this.Icon = Properties.Resources.AppIcon; 

			webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
			this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
			this.webBrowser1.DocumentTitleChanged += new System.EventHandler(this.webBrowser1_DocumentTitleChanged);
		
			// Defaults the error page to clienterr.htm, given as a file URL, in the directory of
			// the assembly that called this constructor.
			ErrorPage = "file://" + System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location) + "/clienterr.htm";
		
			s_Instance = this;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				s_Instance = null;			
			}
			base.Dispose( disposing );
		}

		static public HTMLDialogForm CurrentInstance
		{
			get{ return s_Instance; }
		}

		#region code to allow the hosting form to close or not.

		public string ErrorPage
		{
			get{ return m_sErrorPage; }
			set{ m_sErrorPage = value; }
		}

		public bool AllowWindowClose
		{
			set{ m_bAllowClose = value; }
			get{ return m_bAllowClose; }
		}

		public event VoidDelegate CloseRequest
		{
			add
			{
				VoidDelegate temp;
				// Lock-free add: if another thread changes m_CloseRequest between the read and the
				// CompareExchange, the loop rebuilds the combined delegate from the newer value
				// and tries again.
				VoidDelegate current = m_CloseRequest;
				do
				{
					temp = current;
					VoidDelegate cl = (VoidDelegate)Delegate.Combine(temp, value);
					current = System.Threading.Interlocked.CompareExchange<VoidDelegate>(ref m_CloseRequest, cl, temp);
				} while (current != temp);
			}
			remove
			{
				VoidDelegate temp;
				VoidDelegate current = m_CloseRequest;
				do
				{
					temp = current;
					VoidDelegate cl = (VoidDelegate)Delegate.Remove(temp, value);
					current = System.Threading.Interlocked.CompareExchange<VoidDelegate>(ref m_CloseRequest, cl, temp);
				} while (current != temp);
			}
		}

		protected void OnCloseRequest()
		{
			// Invoke runs the handlers synchronously on the UI thread, so they have finished
			// before OnFormClosing reads m_bAllowClose again.
			if(InvokeRequired)
			{
				Invoke(new MethodInvoker(OnCloseRequest));
				return;
			}
			VoidDelegate del = m_CloseRequest;
			if(del != null)
				del();
		}

		#endregion
	
		#region Browser Screen Control.
		public void Retry()
		{
			m_bAllowClose = true;
			webBrowser1.Visible = true;
			webBrowser1.Navigate(m_sUrl);
		}

		public void CloseActiveBrowser()
		{
			m_bAllowClose = true;
			webBrowser1.Visible = false;
			webBrowser1.Navigate("about:blank");
			Close();
		}

		public void ShowDialog(IWin32Window owner, string sUrl)
		{
			m_bAllowClose = true;
			// Kept so that Retry can navigate to the same URL again.
			m_sUrl = sUrl;
			webBrowser1.Visible = true;			
			this.webBrowser1.Navigate(sUrl);
			// Navigation starts before the modal loop, and this call blocks until the form closes.
			this.ShowDialog(owner);
		}

		public void NavigateToLocalErrorPage()
		{
			m_bAllowClose = true;
			if(!string.IsNullOrEmpty(m_sErrorPage))
				this.webBrowser1.Navigate(m_sErrorPage);
		}
		#endregion

		#region Disconnect & Close - Code to force us to be offline.

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing (e);
			if(!m_bAllowClose)
			{
				OnCloseRequest();
				// A CloseRequest handler that set AllowWindowClose to true lets the close go
				// ahead; otherwise the close is cancelled and the window stays open.
				e.Cancel = !m_bAllowClose;
			}
		
		}


		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed (e);
			this.Disconnect();
		}


		protected void Disconnect()
		{
			webBrowser1.Stop();
			// Runs after every close, clearing cached credentials and cookies before the blank
			// navigation.
			webBrowser1.Document.ExecCommand("ClearAuthenticationCache", false, null);
			webBrowser1.Document.Cookie = string.Empty;
			webBrowser1.Navigate("about:blank");
		}
		#endregion

		#region Browser events -- not C# style events.
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			// Recenters the form on every resize, for example after the Size setter is used.
			this.CenterToParent();
		}
	

		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			try
			{
			}			
			finally
			{
				// Restores the cursor that webBrowser1_Navigating set to the wait cursor.
				Cursor = DefaultCursor;
			}
		}

		private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			Cursor = Cursors.WaitCursor;		
		}

		private void webBrowser1_DocumentTitleChanged(object sender, EventArgs e)
		{
			Text = webBrowser1.DocumentTitle;
		}
		#endregion region

	
		#region Windows Form Designer generated code
 


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HTMLDialogForm));
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.AllowWebBrowserDrop = false;
			this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScrollBarsEnabled = false;
			this.webBrowser1.Size = new System.Drawing.Size(683, 425);
			this.webBrowser1.Margin = new System.Windows.Forms.Padding(0);
			this.webBrowser1.TabIndex = 0;
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			// 
			// HTMLDialogForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(683, 425);
			this.Controls.Add(this.webBrowser1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HTMLDialogForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}

		#endregion
	}
}
