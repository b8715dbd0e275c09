using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.HTMLDialogTools
{
	/// <summary>
	/// COM wrapper; every member acts on HTMLDialogForm.CurrentInstance and does nothing when there
	/// is no form.
	/// </summary>
	[ComSourceInterfaces(typeof(IHTMLDialog_Events))]
	[Guid("F580AD8E-B92A-428C-9A30-C5B202A149D6")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IHTMLDialog))]
	[ProgId("InternetProducts25.HTMLDialog")]
	public class HTMLDialog : ActiveXControlBase, IHTMLDialog, IObjectSafety
	{
		#region IHTMLDialog Members

		/// <summary>
		/// Handlers attach to the form that exists at the time; a later form will not have them.
		/// </summary>
		public event VoidDelegate CloseRequest
		{
			add
			{
				if(HTMLDialogForm.CurrentInstance != null)
					HTMLDialogForm.CurrentInstance.CloseRequest += value;
			}
			remove
			{
				if(HTMLDialogForm.CurrentInstance != null)
					HTMLDialogForm.CurrentInstance.CloseRequest -= value;
			}
		}

		public override void Refresh()
		{
			if(HTMLDialogForm.CurrentInstance != null)
				HTMLDialogForm.CurrentInstance.Retry();
			base.Refresh();

		}

		public void CloseActiveBrowser()
		{
			if(HTMLDialogForm.CurrentInstance != null)
				HTMLDialogForm.CurrentInstance.CloseActiveBrowser();
		}

		/// <summary>
		/// The form recenters on its parent after every size change.
		/// </summary>
		public void setSize(int nWidth, int nHeight)
		{
			if(HTMLDialogForm.CurrentInstance != null)
				HTMLDialogForm.CurrentInstance.Size = new System.Drawing.Size(nWidth, nHeight);
		}

		public void NavigateToLocalErrorPage()
		{
			if(HTMLDialogForm.CurrentInstance != null)
				HTMLDialogForm.CurrentInstance.NavigateToLocalErrorPage();
		}

		public string ErrorPage
		{
			get
			{
				if(HTMLDialogForm.CurrentInstance != null)
					return HTMLDialogForm.CurrentInstance.ErrorPage;
				return string.Empty;
			}
			set
			{
				if(HTMLDialogForm.CurrentInstance != null)
					HTMLDialogForm.CurrentInstance.ErrorPage = value;
			}
		}

		public int MyMsgBox(string sPrompt,  int nButtons, string sTitle)
		{
			return VbMessageBox.Show(sPrompt, nButtons, sTitle);
		}

		/// <summary>
		/// True to be able to close the window.
		/// This will be used by the hosting form/browser
		/// to disable Close, Minimize, and Restore Down
		/// buttons.
		/// </summary>
		/// <param name="bAllowWindowClose">
		/// When this method is called from the HTMLDialog (helper object)
		/// the hosting form will respond by disabling the close, minimize, 
		/// and maximize buttons.  Because these are placed on the non-client
		/// region of the form, we have to handle Form.FormClosing.  In this
		/// case, we raise our own CloseRequest event back up to the parent
		/// of this helper object.
		/// 
		/// In this way, the helper object can communicate back up to the control.
		/// 
		/// All this is based on the onunload() html event handler.
		/// 
		/// </param>
		public void AllowWindowToClose(bool bAllowWindowClose)
		{
			if(HTMLDialogForm.CurrentInstance != null)
				HTMLDialogForm.CurrentInstance.AllowWindowClose = bAllowWindowClose;
		}

		/// <summary>
		/// This locale only used to break client thread lock on web browser.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="sUrl"></param>
		public void ShowDialogHTML(System.Windows.Forms.IWin32Window owner, string sUrl)
		{
			// gif/jpg images no internet required.
			bool bGoOn = sUrl.StartsWith("file:")?true:InternetConnection.CheckForConnection();

			// Nothing is shown when the connection check fails or there is no form; the caller
			// gets no signal.
			if (bGoOn && HTMLDialogForm.CurrentInstance != null)
				HTMLDialogForm.CurrentInstance.ShowDialog(owner, sUrl);
		}

		#endregion

		#region IObjectSafety Members

		public int GetInterfaceSafetyOptions(
			ref System.Guid riid, 
			out int pdwSupportedOptions, 
			out int pdwEnabledOptions)
		{
			return ObjectSafetyHelper.GetInterfaceSafetyOptions(
				ref riid, 
				out pdwSupportedOptions, 
				out pdwEnabledOptions);
		}

		public int SetInterfaceSafetyOptions(
			ref System.Guid riid, 
			int dwOptionSetMask, 
			int dwEnabledOptions)
		{
			return ObjectSafetyHelper.SetInterfaceSafetyOptions(
				ref riid, 
				dwOptionSetMask, 
				dwEnabledOptions);
		}

		#endregion

	}

}
