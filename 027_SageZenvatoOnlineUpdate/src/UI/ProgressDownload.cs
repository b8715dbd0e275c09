/*
 * Runs an online-update download on a background thread and shows its progress in a dialog with
 * two progress bars and several labels. A one-shot timer tick calls BeginProcessing, which runs
 * the worker's pre-processing, hooks its events and starts ThreadRun with ThreadData. Each worker
 * event is passed to the UI thread through Invoke before any control is touched. When the worker
 * raises OnClosed, EndProcressing unhooks everything, runs post-processing and closes the form,
 * and then a completion box is shown. The Cancel button, a user close and a private window message
 * lead to CancelDownload, which aborts the thread and tells the worker to terminate; the
 * _isClosing flag stops the unhook-and-abort step from running twice and drops late progress
 * events.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.UI;


namespace Sage.Zenvato.OnlineUpdate.UI
{
    /// <summary>
    /// Class for create dialog of progress of download updates files.
    /// </summary>
    public class ProgressDownload : Sage.Zenvato.UI.ZenvatoDialog
    {


        //********************************************************************
        //
        //                              CONSTANTS
        //
        //********************************************************************
        /// <summary>
        /// Message to request that this form be closed.
        /// </summary>
        private const int WM_CLOSE_DOWNLOAD_ONLINE_UPDATE = 0x6991; 


        //********************************************************************
        //
        //                              FIELD FORMS
        //
        //********************************************************************
        /// <summary>
        /// Runs progress being reported
        /// </summary>
        private IProgressBarThreadOnlineUpdate _threadMethod;
        /// <summary>
        /// Never read by the form itself; BeginProcessing passes it unchanged as the argument of
        /// ThreadRun.
        /// </summary>
        private Sage.Zenvato.UI.IProgressBarThreadData _threadData;

        /// <summary>
        /// Null until the first timer tick has started the worker; TerminateProcessing aborts it.
        /// </summary>
        private System.Threading.Thread _thread;
        /// <summary>
        /// Applied to the worker before it starts, so ThreadRun runs in a multithreaded apartment
        /// unless this value is changed.
        /// </summary>
        private System.Threading.ApartmentState _threadState = System.Threading.ApartmentState.MTA;

        /// <summary>
        /// Owns the timer, so Dispose also disposes the timer through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Overall progress; progressBar2 shows the current file. Both keep the designer defaults
        /// Minimum 0 and Maximum 100.
        /// </summary>
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.ProgressBar progressBar2;
        public System.Windows.Forms.Label lblFiles;
        public System.Windows.Forms.Label lblFileProgress;
        public System.Windows.Forms.Label lblDnldProgress;
        public System.Windows.Forms.Label lblFileName;
        public System.Windows.Forms.Label lblProgress;
        public System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Enabled by the designer, so it ticks once the dialog's message loop runs; its first tick
        /// starts the download.
        /// </summary>
        public System.Windows.Forms.Timer timer;
        public System.Windows.Forms.Label lblTime;
        public System.Windows.Forms.Label lblTimeRemainder;

        /// <summary>
        /// Flag used to determine if we are in the closing process
        /// </summary>
        private bool _isClosing = false;


        //********************************************************************
        //
        //                              EVENTS
        //
        //********************************************************************
        public event Sage.Zenvato.UI.TerminateThread OnTerminateThread = null;
        /// <summary>
        /// Asked by CanClose whether the worker may be stopped. SuscribeEvents fills it and
        /// UnsuscribeEvents clears it, but TerminateProcessing leaves it hooked.
        /// </summary>
        public event Sage.Zenvato.UI.CanTerminate OnCanTerminate = null;


        //********************************************************************
        //
        //                              PROPERTIES
        //
        //********************************************************************
        public IProgressBarThreadOnlineUpdate ThreadMethod
        {
            // Must be set before the first timer tick, because BeginProcessing closes the form at
            // once when it is still null.
            get
            {
                return _threadMethod;
            }
            set
            {
                _threadMethod = value;
            }
        }

        /// <summary>
        /// Set together with ThreadMethod before the first tick; BeginProcessing hands it to
        /// ThreadRun as its object argument.
        /// </summary>
        public Sage.Zenvato.UI.IProgressBarThreadData ThreadData
        {
            get
            {
                return _threadData;
            }
            set
            {
                _threadData = value;
            }
        }

        //********************************************************************
        //
        //                              CONSTRUCTORS AND DECONSTRUCTORS
        //
        //********************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        public ProgressDownload()
        {
            // InitializeComponent enables the timer and hooks FormClosing, so the download starts
            // by itself once the dialog is shown.
            InitializeComponent();
        }

        //********************************************************************
        //
        //                              METHODS
        //
        //********************************************************************
        #region Private Methods Thread

        private void SuscribeEvents()
        {
            // Each of these nine handlers first checks _isClosing, except the message handler, and
            // then moves the call onto the UI thread.
            _threadMethod.OnClosed += new Sage.Zenvato.UI.Closed(this._threadMethod_OnOverallDownloadProgressClosed);
            _threadMethod.OnUpdateTitle += new Sage.Zenvato.UI.ProgressUpdateTitle(_threadMethod_OnOverallDownloadProgressUpdateTitle);
            _threadMethod.OnUpdateText += new Sage.Zenvato.UI.ProgressUpdateText(_threadMethod_OnOverallDownloadProgressUpdateText);
            _threadMethod.OnOverallDownloadProgressUpdateNumberFile += new OverallDownloadProgressUpdateNumberFile(_threadMethod_OnOverallDownloadProgressUpdateNumberFile);
            _threadMethod.OnOverallDownloadProgressBarIncrementValue +=new OverallDownloadProgressBarIncrementValue(_threadMethod_OnOverallDownloadProgressBarIncrementValue);
            _threadMethod.OnCurrentFileDownloadProgressBarIncrementValue +=new CurrentFileDownloadProgressBarIncrementValue(_threadMethod_OnCurrentFileDownloadProgressBarIncrementValue);
            _threadMethod.OnCurrentFileDownloadProgressUpdateSizeFile +=new CurrentFileDownloadProgressUpdateSizeFile(_threadMethod_OnCurrentFileDownloadProgressUpdateSizeFile);
            _threadMethod.OnCurrentFileDownloadProgressUpdateRemainder +=new CurrentFileDownloadProgressUpdateRemainder(_threadMethod_OnCurrentFileDownloadProgressUpdateRemainder);
            _threadMethod.OnViewMessage +=new ViewMessage(_threadMethod_OnViewMessage);

            // The worker supplies the delegates for the form's own events, so CanClose and
            // TerminateThread reach the worker without the form knowing how it stops.
            this.OnTerminateThread += this._threadMethod.GetTerminateEvent();
            this.OnCanTerminate += this._threadMethod.GetCanTerminateEvent();
        }

        private void UnsuscribeEvents()
        {
            // Removal with new delegate instances works because delegates are compared by target
            // and method, not by reference.
            _threadMethod.OnClosed -= new Sage.Zenvato.UI.Closed(this._threadMethod_OnOverallDownloadProgressClosed);
            _threadMethod.OnUpdateTitle -= new Sage.Zenvato.UI.ProgressUpdateTitle(_threadMethod_OnOverallDownloadProgressUpdateTitle);
            _threadMethod.OnUpdateText -= new Sage.Zenvato.UI.ProgressUpdateText(_threadMethod_OnOverallDownloadProgressUpdateText);
            _threadMethod.OnOverallDownloadProgressUpdateNumberFile -= new OverallDownloadProgressUpdateNumberFile(_threadMethod_OnOverallDownloadProgressUpdateNumberFile);
            _threadMethod.OnOverallDownloadProgressBarIncrementValue -= new OverallDownloadProgressBarIncrementValue(_threadMethod_OnOverallDownloadProgressBarIncrementValue);
            _threadMethod.OnCurrentFileDownloadProgressBarIncrementValue -= new CurrentFileDownloadProgressBarIncrementValue(_threadMethod_OnCurrentFileDownloadProgressBarIncrementValue);
            _threadMethod.OnCurrentFileDownloadProgressUpdateSizeFile -= new CurrentFileDownloadProgressUpdateSizeFile(_threadMethod_OnCurrentFileDownloadProgressUpdateSizeFile);
            _threadMethod.OnCurrentFileDownloadProgressUpdateRemainder -= new CurrentFileDownloadProgressUpdateRemainder(_threadMethod_OnCurrentFileDownloadProgressUpdateRemainder);
            _threadMethod.OnViewMessage -= new ViewMessage(_threadMethod_OnViewMessage);

            // These removals only match if the getters return delegates for the same method and
            // object as before; unless other handlers were added, CanClose then returns false.
            this.OnTerminateThread -= this._threadMethod.GetTerminateEvent();
            this.OnCanTerminate -= this._threadMethod.GetCanTerminateEvent();
        }

        /// <summary>
        /// Called once from the timer tick. The order matters: pre-processing runs, handlers are
        /// hooked before the thread can raise events, and the bars are reset before the worker
        /// reports.
        /// </summary>
        private void BeginProcessing()
        {
            if(this._threadMethod != null)
            {
                // perform pre-processing
                _threadMethod.PreThreadProcessing();

                // suscribe to events
                SuscribeEvents();

                // Setting Value on the UI thread before Start means no Invoke is needed here.
                progressBar1.Value = 0;
                progressBar2.Value = 0;

                // start thread
                _thread = new Thread(_threadMethod.ThreadRun);
                // SetApartmentState must come before Start, or the runtime throws.
                _thread.SetApartmentState(_threadState);
                _thread.Start(_threadData);               
            }
            else
            {
                // With no worker there is nothing to report, so the dialog closes and FormClosing
                // runs with _isClosing still false.
                this.Close();
            }
        }

        #endregion


        #region UI delegates
        /// <summary>
        /// Delegate type used to send a message request from the worker thread to the UI thread.
        /// </summary>
        private delegate void ViewMessageInvoker(string message, bool informationalMessage, bool closeDialog);
        /// <summary>
        /// Invoke is synchronous and the message box is modal, so the worker thread stays blocked
        /// until the user dismisses the box.
        /// </summary>
        void _threadMethod_OnViewMessage(string message, bool informationalMessage, bool closeDialog)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ViewMessageInvoker(Form_OnViewMessageInvoker), new object[] { message, informationalMessage, closeDialog });
            }
            else
            {
                Form_OnViewMessageInvoker(message, informationalMessage, closeDialog);
            }
        }

        /// <summary>
        /// With closeDialog, Online Update is turned back on and the form may close before the box
        /// is shown; the box has no owner, so it still appears after the dialog is gone.
        /// </summary>
        private void Form_OnViewMessageInvoker(string message, bool informationalMessage, bool closeDialog)
        {
            if (closeDialog == true)
            {
                //enable the Online Update before close dialog
                OnlineUpdateSettings.OUREnabled = true;
                // When reached through CancelDownload, _isClosing is already true, so
                // TerminateProcessing returns at once and only TerminateThread and Close do work.
                if (CanClose())
                {
                    TerminateProcessing();
                    TerminateThread();
                    Close();
                }
            }

            // Informational messages get the Information icon; all others, such as the cancel
            // notice, get the Warning icon.
            if (informationalMessage == true)
            {
                System.Windows.Forms.MessageBox.Show(message, ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(message, ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Skipped after shutdown has started, because the labels may already be gone and Invoke
        /// would then fail.
        /// </summary>
        void _threadMethod_OnCurrentFileDownloadProgressUpdateRemainder(string strRemainder)
        {
            //if were closing don't update since this could cause crash
            if (_isClosing)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new CurrentFileDownloadProgressUpdateSizeFileInvoker(this.Form_OnCurrentFileDownloadProgressUpdateRemainder), new object[] { strRemainder });
            }
            else
            {
                Form_OnCurrentFileDownloadProgressUpdateRemainder(strRemainder);
            }
        }
        private delegate void CurrentFileDownloadProgressUpdateRemainderInvoker(string strRemainder);
        /// <summary>
        /// Runs on the UI thread and shows the worker's remaining-time text without change.
        /// </summary>
        private void Form_OnCurrentFileDownloadProgressUpdateRemainder(string strRemainder)
        {
            this.lblTimeRemainder.Text = strRemainder;
        }

        /// <summary>
        /// Same guard and marshalling pattern as the other progress handlers; the text is shown as
        /// the per-file size counter.
        /// </summary>
        void _threadMethod_OnCurrentFileDownloadProgressUpdateSizeFile(string strSizeFile)
        {
            //if were closing don't update since this could cause crash
            if (_isClosing)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new CurrentFileDownloadProgressUpdateSizeFileInvoker(this.Form_OnCurrentFileDownloadProgressUpdateSizeFile), new object[] { strSizeFile });
            }
            else
            {
                Form_OnCurrentFileDownloadProgressUpdateSizeFile(strSizeFile);
            }
        }
        private delegate void CurrentFileDownloadProgressUpdateSizeFileInvoker(string strSizeFile);
        private void Form_OnCurrentFileDownloadProgressUpdateSizeFile(string strSizeFile)
        {
            // Replaces the designer placeholder with the worker's downloaded/total text.
            this.lblDnldProgress.Text = strSizeFile;
        }

        /// <summary>
        /// Overall progress value from the worker, marshalled to the UI thread before the bar is
        /// touched.
        /// </summary>
        void _threadMethod_OnOverallDownloadProgressBarIncrementValue(int value)
        {
            //if were closing don't update since this could cause crash
            if (_isClosing)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new OverallDownloadProgressBarIncrementValueInvoker(this.Form_OnOverallDownloadProgressBarIncrementValue), new object[] { value });
            }
            else
            {
                Form_OnOverallDownloadProgressBarIncrementValue(value);
            }
        }
        private delegate void OverallDownloadProgressBarIncrementValueInvoker(int value);
        private void Form_OnOverallDownloadProgressBarIncrementValue(int value)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException outside 0..100 here; for
            // example, a value of 45 fills the bar to 45 percent.
            this.progressBar1.Value = value;
        }

        /// <summary>
        /// Per-file progress value from the worker; same guard and marshalling as the overall bar.
        /// </summary>
        void _threadMethod_OnCurrentFileDownloadProgressBarIncrementValue(int value)
        {
            //if were closing don't update since this could cause crash
            if (_isClosing)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new CurrentFileDownloadProgressBarIncrementValueInvoker(this.Form_OnCurrentFileDownloadProgressBarIncrementValue), new object[] { value });
            }
            else
            {
                Form_OnCurrentFileDownloadProgressBarIncrementValue(value);
            }
        }
        private delegate void CurrentFileDownloadProgressBarIncrementValueInvoker(int value);
        private void Form_OnCurrentFileDownloadProgressBarIncrementValue(int value)
        {
            // Same 0..100 range rule as progressBar1, because the designer keeps the defaults.
            this.progressBar2.Value = value;
        }

        /// <summary>
        /// If a cancel has already set _isClosing, a late completion from the worker is ignored, so
        /// post-processing and the completion box do not run.
        /// </summary>
        void _threadMethod_OnOverallDownloadProgressClosed()
        {
            if (_isClosing)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.Form_ThreadMethod_OnClosed));
            }
            else
            {
                Form_ThreadMethod_OnClosed();
            }
        }
        /// <summary>
        /// Runs on the UI thread, so post-processing, closing and the message box happen in order
        /// after the worker finishes.
        /// </summary>
        void Form_ThreadMethod_OnClosed()
        {
            // run post-thread processing and turn off progress dialog
            EndProcressing();
            string msgEnd = ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ProgressDownload.DownloadsComplete");
            // EndProcressing has unhooked CanTerminate, so CanClose is false here: the message is
            // shown and OUREnabled set without aborting the finished worker.
            this.Form_OnViewMessageInvoker(msgEnd, true, true);
        }

        /// <summary>
        /// The normal-completion shutdown. Unlike TerminateProcessing, it also unhooks the
        /// terminate events, runs PostThreadProcessing and does not abort the thread.
        /// </summary>
        void EndProcressing()
        {
            if (_isClosing)
                return;

            // let handler know we are closing to stop updates
            _isClosing = true;

            // disconnect handlers to stop propagated events
            UnsuscribeEvents();

            // run post-thread processing - hopefully on form's thread prior to OnClosed event
            _threadMethod.PostThreadProcessing();

            // close form
            this.Close();
        }

        /// <summary>
        /// Same guard and marshalling pattern; the text becomes the window caption.
        /// </summary>
        void _threadMethod_OnOverallDownloadProgressUpdateTitle(string title)
        {
            if (_isClosing)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new OverallDownloadProgressUpdateTitleInvoker(this.Form_OnOverallDownloadProgressUpdateTitle), new object[] { title });
            }
            else
            {
                Form_OnOverallDownloadProgressUpdateTitle(title);
            }
        }
        private delegate void OverallDownloadProgressUpdateTitleInvoker(string title);
        /// <summary>
        /// Replaces the designer caption with the worker's title.
        /// </summary>
        private void Form_OnOverallDownloadProgressUpdateTitle(string title)
        {
            this.Text = title;
        }

        /// <summary>
        /// Same guard and marshalling pattern; the value is the name of the file being downloaded.
        /// </summary>
        void _threadMethod_OnOverallDownloadProgressUpdateText(string nameFile)
        {
            if (_isClosing)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new OverallDownloadProgressUpdateTextInvoker(this.Form_OnOverallDownloadProgressUpdateText), new object[] { nameFile });
            }
            else
            {
                Form_OnOverallDownloadProgressUpdateText(nameFile);
            }

        }
        private delegate void OverallDownloadProgressUpdateTextInvoker(string nameFile);
        private void Form_OnOverallDownloadProgressUpdateText(string nameFile)
        {
            // Fills the top label, which has no designer text.
            this.lblFileName.Text = nameFile;
        }

        /// <summary>
        /// Same guard and marshalling pattern; the value is the file counter text.
        /// </summary>
        void _threadMethod_OnOverallDownloadProgressUpdateNumberFile(string numberFile)
        {
            if (_isClosing)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new OverallDownloadProgressUpdateNumberFileInvoker(this.Form_OnOverallDownloadProgressUpdateNumberFile), new object[] { numberFile });
            }
            else
            {
                Form_OnOverallDownloadProgressUpdateNumberFile(numberFile);
            }
        }
        private delegate void OverallDownloadProgressUpdateNumberFileInvoker(string numberFile);
        private void Form_OnOverallDownloadProgressUpdateNumberFile(string numberFile)
        {
            // Replaces the designer placeholder counter with the worker's text.
            this.lblFileProgress.Text = numberFile;
        }

        #endregion



        #region
        /// <summary>
        /// Because the tick comes through the message loop, the worker only starts once the form is
        /// shown and has a window handle, which Invoke needs.
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)
        {
            // Disabled first so that later ticks cannot start a second worker.
            this.timer.Enabled = false;
            this.BeginProcessing();
        }
        #endregion

        #region

        /// <summary>
        /// Capture closing initiated by closing event on form and presses of Cancel button
        /// </summary>
        private void ProgressDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            // if we are closing from an internal event then leave (not user generated event)
            if (_isClosing)
                return;

            // A close the worker will not allow is cancelled, so the dialog stays open and the
            // download continues.
            if (!CanClose())
            {
                e.Cancel = true;
            }
            else
            {
                // initiated by user, clean up and close
                CancelDownload();
            }
        }

        /// <summary>
        /// The cancel shutdown. After the flag is set, every later FormClosing and second call
        /// returns early.
        /// </summary>
        private void TerminateProcessing()
        {
            if (_isClosing)
                return;

            // let handler know we are closing to stop updates
            _isClosing = true;

            // disconnect handler to stop propogated events
            this._threadMethod.OnClosed -= new Sage.Zenvato.UI.Closed(this._threadMethod_OnOverallDownloadProgressClosed);
            // OnTerminateThread and OnCanTerminate stay hooked here, so the later CanClose and
            // TerminateThread calls in CancelDownload still reach the worker.
            this._threadMethod.OnUpdateTitle -= new Sage.Zenvato.UI.ProgressUpdateTitle(_threadMethod_OnOverallDownloadProgressUpdateTitle);
            this._threadMethod.OnUpdateText -= new Sage.Zenvato.UI.ProgressUpdateText(_threadMethod_OnOverallDownloadProgressUpdateText);
            this._threadMethod.OnOverallDownloadProgressUpdateNumberFile -= new OverallDownloadProgressUpdateNumberFile(_threadMethod_OnOverallDownloadProgressUpdateNumberFile);
            this._threadMethod.OnOverallDownloadProgressBarIncrementValue -= new OverallDownloadProgressBarIncrementValue(_threadMethod_OnOverallDownloadProgressBarIncrementValue);
            this._threadMethod.OnCurrentFileDownloadProgressBarIncrementValue -= new CurrentFileDownloadProgressBarIncrementValue(_threadMethod_OnCurrentFileDownloadProgressBarIncrementValue);
            this._threadMethod.OnCurrentFileDownloadProgressUpdateSizeFile -= new CurrentFileDownloadProgressUpdateSizeFile(_threadMethod_OnCurrentFileDownloadProgressUpdateSizeFile);
            this._threadMethod.OnCurrentFileDownloadProgressUpdateRemainder -= new CurrentFileDownloadProgressUpdateRemainder(_threadMethod_OnCurrentFileDownloadProgressUpdateRemainder);
            this._threadMethod.OnViewMessage -= new ViewMessage(_threadMethod_OnViewMessage);

            // clean-up handler
            this._threadMethod.ThreadAborted();

            // force thread termination to abort download
            this._thread.Abort();
        }

        /// <summary>
        /// Returns false when nothing is hooked. With several handlers, a multicast call returns
        /// only the last handler's result.
        /// </summary>
        private bool CanClose()
        {
            bool result = false;

            if (this.OnCanTerminate != null)
                result = this.OnCanTerminate();

            return result;
        }

        /// <summary>
        /// Does nothing once UnsuscribeEvents has cleared the event.
        /// </summary>
        private void TerminateThread()
        {
            if (this.OnTerminateThread != null)
                this.OnTerminateThread();
        }

        /// <summary>
        /// For button cancel
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is Cancel, so this usually holds on a click and Online
            // Update is turned back on even when the close is then refused.
            if (this.DialogResult == DialogResult.Cancel)
            {
                //enable the Online Update before close dialog
                OnlineUpdateSettings.OUREnabled = true;
            }
            // When the worker refuses, nothing is stopped; any close the button's DialogResult
            // starts then goes through FormClosing, which cancels it for the same reason.
            if (CanClose())
            {
                CancelDownload();
                this.Close();
            }
        }

        // Cancel download thread and close the form
        private void CancelDownload()
        {
            // TerminateProcessing must come first: it sets _isClosing, so the Close calls made
            // inside the message step skip the FormClosing logic.
            TerminateProcessing();
            ShowCanceledDownloadMessage();
            TerminateThread();
        }

        // Message canceled by the user
        private void ShowCanceledDownloadMessage()
        {
            // Shown through the closeDialog path, so Online Update is turned back on and, if
            // CanClose is true, the terminate event is also raised and the form closed before the
            // warning box.
            string msg = ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.CancelDownloadFilesDialog");
            Form_OnViewMessageInvoker(msg, false, true);
            // Logged after the box is dismissed, because MessageBox.Show blocks until then.
            LoggingOnlineUpdate.LogOutput(msg);
        }
        #endregion

        #region ZenvatoDialog
        /// <summary>
        /// Lets another window stop the download by posting the private close message; all other
        /// messages go on to default handling.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_CLOSE_DOWNLOAD_ONLINE_UPDATE)
            {
                // CancelDownload already sets _isClosing, so this Close does not go back through
                // the cancel path in FormClosing.
                this.CancelDownload();
                this.Close();
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }
        #endregion


        #region InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // Only managed components are released; the worker thread is not touched here.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.lblFiles = new System.Windows.Forms.Label();
            this.lblFileProgress = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblDnldProgress = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.lblTimeRemainder = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(8, 47);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(289, 17);
            this.progressBar1.TabIndex = 0;
            // 
            // progressBar2
            // 
            this.progressBar2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar2.Location = new System.Drawing.Point(8, 95);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(289, 17);
            this.progressBar2.TabIndex = 0;
            // 
            // lblFiles
            // 
            this.lblFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFiles.Location = new System.Drawing.Point(12, 31);
            this.lblFiles.Name = "lblFiles";
            this.lblFiles.Size = new System.Drawing.Size(89, 17);
            this.lblFiles.TabIndex = 0;
            this.lblFiles.Text = "Download files:";
            // 
            // lblFileProgress
            // 
            this.lblFileProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileProgress.Location = new System.Drawing.Point(248, 31);
            this.lblFileProgress.Name = "lblFileProgress";
            this.lblFileProgress.Size = new System.Drawing.Size(49, 17);
            this.lblFileProgress.TabIndex = 0;
            this.lblFileProgress.Text = "0 of 0";
            this.lblFileProgress.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTime
            // 
            this.lblTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTime.Location = new System.Drawing.Point(8, 113);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(145, 17);
            this.lblTime.TabIndex = 0;
            this.lblTime.Text = "Download Time Remaining:";
            // 
            // lblDnldProgress
            // 
            this.lblDnldProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDnldProgress.Location = new System.Drawing.Point(192, 79);
            this.lblDnldProgress.Name = "lblDnldProgress";
            this.lblDnldProgress.Size = new System.Drawing.Size(105, 17);
            this.lblDnldProgress.TabIndex = 0;
            this.lblDnldProgress.Text = "0 KB/0 KB";
            this.lblDnldProgress.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFileName
            // 
            this.lblFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileName.Location = new System.Drawing.Point(8, 7);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(289, 17);
            this.lblFileName.TabIndex = 0;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.Location = new System.Drawing.Point(8, 79);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(120, 17);
            this.lblProgress.TabIndex = 0;
            this.lblProgress.Text = "Download Progress:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(128, 135);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // lblTimeRemainder
            // 
            this.lblTimeRemainder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTimeRemainder.Location = new System.Drawing.Point(200, 114);
            this.lblTimeRemainder.Name = "lblTimeRemainder";
            this.lblTimeRemainder.Size = new System.Drawing.Size(97, 17);
            this.lblTimeRemainder.TabIndex = 3;
            this.lblTimeRemainder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ProgressDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(302, 174);
            this.Controls.Add(this.lblTimeRemainder);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.lblFiles);
            this.Controls.Add(this.lblFileProgress);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblDnldProgress);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = true;
            this.Name = "ProgressDownload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProgressDownload";
            this.FormClosing += new FormClosingEventHandler(ProgressDownload_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion


    }
}
