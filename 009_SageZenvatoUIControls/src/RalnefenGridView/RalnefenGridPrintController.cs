using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
	/// <summary>
	/// Handler for the modal dialog showing the printing status and lets the user cancel the print job
	/// </summary>
	public class RalnefenGridPrintController : StandardPrintController
	{
		#region Members
		/// <summary>
		/// Text set before the dialog exists is kept and shown once OnStatusDialogCreated runs.
		/// </summary>
		protected string mMsgText = string.Empty;
		private StatusDlgThread mStatusDlgThread;
		#endregion

		#region Events
		public event EndPage OnEndOfPage;
		public event UpdateStatusDialog OnUpdateOfStatusDialog;
		public string MsgText
		{
			get { return mMsgText; }
			set {
                    mMsgText = value; 
                    // Updates go out only once the dialog thread exists, which is after
                    // OnStartPrint.
                    if (mStatusDlgThread != null)
                        OnUpdateStatusDialog(mMsgText); 
                }
		}		
		#endregion

		/// <summary>
		/// Create a new thread to display the status dialog and uses an event to reflect the CANCEL clicks back into the
		/// the print job
		/// </summary>
		public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
		{
			// Spin off a thread to show the status window
			mStatusDlgThread = new StatusDlgThread();
			mStatusDlgThread.CreateWindow(this);
			// The created handler is attached after CreateWindow, so it runs only if creation
			// finishes after this line.
			mStatusDlgThread.OnStatusDialogIsCreated += new StatusDialogCreated(OnStatusDialogCreated);
            
			//if status dialog is created before base call the msg loop wont start and the dialog will stay unresponsive
			base.OnStartPrint(document, e);
			// The window is shown only after base.OnStartPrint; showing it earlier leaves the
			// dialog unresponsive.
			mStatusDlgThread.ShowWindow();
		}

		/// <summary>
		/// print the next page
		/// </summary>
		public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{
			return base.OnStartPage(document, e);
		}

		public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
		{
			base.OnEndPrint(document, e); 
			// Requires OnStartPrint to have run first, otherwise mStatusDlgThread is null.
			mStatusDlgThread.CloseDialog();
		}//eof endPrint

		/// <summary>
		/// prepare for next page
		/// </summary>
		public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
		{
			// Subscribers see the page before the base class ends it.
			if(OnEndOfPage != null)
				OnEndOfPage(e);
			base.OnEndPage(document,e);
		}

		/// <summary>
		/// Update the status dialog msg. Called from the event fired by the local method in the view that does the work
		/// </summary>
		public virtual void OnUpdateStatusDialog(string msg)
		{
			// With no subscriber the message is dropped.
			if(OnUpdateOfStatusDialog != null)
				OnUpdateOfStatusDialog(msg);  //This will be caught by the controller method of the stausdlg thread
		}

		/// <summary>
		/// if there was already something queued when, get that set into the control
		/// </summary>
		protected virtual void OnStatusDialogCreated()
		{
			// Text queued before the dialog existed is pushed now; empty text is skipped.
			if(this.MsgText.Length > 0)
				mStatusDlgThread.OnUpdateStatusDialog(this.MsgText);
		}
	}
}
