using System;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using ThreadPool = System.Threading.ThreadPool;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// Generically handle the Status Dialog on a thread.
    /// </summary>
    internal class StatusDlgThread
    {
        //This delegate enables asynchronous calls for updating the message portion of the Status Dialog box.
        protected delegate void UpdateMsgDelegate(string msg);
        //This delegate enables asynchronous calls for Closing the Status Dialog box.
        protected delegate void CloseDlgDelegate();

        protected PrintStatus mPrtStatusDlg = null;
        /// <summary>
        /// Needed only to subscribe to update events; it is cleared once the dialog's message loop
        /// ends.
        /// </summary>
        protected RalnefenGridPrintController mController = null;          // Just used for eventing - Thread should end when dialog box closes.

        // Signalled once the dialog's window handle exists on the pool thread.
        private readonly ManualResetEvent mHandleCreatedEvent = new ManualResetEvent(false);

        /// <summary>
        /// Define event handler for when the window is created.
        /// Any handlers hooking this event should do it after the dialog is shown via a call to ShowWindow().
        /// </summary>
        public event StatusDialogCreated OnStatusDialogIsCreated;

        /// <summary>
        /// Fire event indicating it's ok to do other setup things in the caller's thread,
        /// like add update notification handling.
        /// </summary>
        public virtual void OnStatusDialogCreated()
        {
            if (OnStatusDialogIsCreated != null)
                OnStatusDialogIsCreated();
        }

        #region Thread Startup Functions

        /// <summary>
        /// The routines below are used to create the dialog asynchronously from the calling thread
        /// in a way that allows the dialog to still generate events (timer events, mouse events, etc)
        /// while running.
        /// </summary>
        /// <param name="controller">Print controller that owns the status dialog.</param>
        public void CreateWindow(RalnefenGridPrintController controller)
        {
            mPrtStatusDlg = new PrintStatus();
            mController = controller;       // Set the eventer for the class

            // Add a handle notification handler so we can do things when the
            // window is created (like setup our update handlers)
            mPrtStatusDlg.HandleCreated += new EventHandler(mPrtStatusDlg_HandleCreated);
        }

        public void ShowWindow()
        {
            // Start up the 'main thread' of this class (for the status dialog)
            ThreadPool.QueueUserWorkItem(new WaitCallback(StartWindow), this);
            System.Threading.Thread.Sleep(0);
        }

        /// <summary>
        /// Start up the status dialog in it's own thread
        /// </summary>
        /// <param name="stateInfo">Reference to the status dialog thread object to run.</param>
        public static void StartWindow(Object stateInfo)
        {
            StatusDlgThread obj = (StatusDlgThread)(stateInfo);

            // Start the dialog box (should block here as if it were being used modally.)
            Application.Run(obj.mPrtStatusDlg);
            obj.mController = null;
        }

        protected void mPrtStatusDlg_HandleCreated(object sender, EventArgs e)
        {
            // The dialog runs on the pool thread, so this update handler is attached from that
            // thread.
            mController.OnUpdateOfStatusDialog += new UpdateStatusDialog(OnUpdateStatusDialog);
            mHandleCreatedEvent.Set();

            // Fire event so calling thread knows it's ok to set up more event handling at this point.
            OnStatusDialogCreated();
        }
        #endregion

        #region Event Handler Delegate Functions
        /// <summary>
        /// A "helper function" which is used so that changes are invoked on the window's thread.
        /// </summary>
        /// <param name="msg"></param>
        protected void _UpdateMsg(string msg)
        {
            this.mPrtStatusDlg.Msg = msg;
        }
        /// <summary>
        /// Call function for updates.
        /// </summary>
        /// <param name="msg"></param>
        public virtual void OnUpdateStatusDialog(string msg)
        {
            object[] strings = { msg };
            // Updates are marshalled to the dialog's thread because its controls may only be
            // touched from the thread that created them.
            this.mPrtStatusDlg.BeginInvoke(new UpdateMsgDelegate(this._UpdateMsg), strings);
        }

        public void CloseDialog()
        {
            // Close is also posted to the dialog's thread, so CloseDialog returns before the
            // window has actually closed.
            mHandleCreatedEvent.WaitOne();
            this.mPrtStatusDlg.BeginInvoke(new CloseDlgDelegate(mPrtStatusDlg.Close));
        }
        #endregion
    }
}
