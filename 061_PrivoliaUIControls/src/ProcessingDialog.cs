/*
 * Runs a chain of asynchronous tasks behind a modal progress window.
 * ProcessingDialog.ProcessingTask runs an optional precheck, clears the task's Unauthorized flag
 * and gives the task the form as its countdown sink, then shows the form modally. Once the form is
 * shown, TriggerTask awaits each task in turn, stores its result in ResultData and follows
 * SuccessBranch until it reaches null, then closes the form. If a task throws, the chain stops and
 * the error message stays on screen behind an OK button. Both status updates and closing hop onto
 * the UI thread when they are called from another thread.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.UI;
using System.Net;
using System.Threading.Tasks;

namespace Privolia.UI.Controls
{
    /// <summary>Processing form specially for Privolia C# project.
        /// Set TaskData and DoActualTaskAsync or DoActualTaskAsyncCountdown object, then set ShowButton to false
        /// for normal task showing or sets ShowButton to true for countdown to trigger-next-task. Create a processing
        /// dialog with logic_mgr via CreateProcessingDlg class factory instance. Then call function ProcessingTask(ProcessingTask task) to
        /// show the dialog and execute the processing.</summary>
    public class ProcessingForm : FormWithGridView, ICountDown
    {
        private ProcessingTask m_task;
        private System.Windows.Forms.PictureBox m_progressImage;
        private System.Windows.Forms.Button m_btnStop;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.PictureBox m_msgIcon;
        private System.Windows.Forms.Label m_statusStat;
        private System.ComponentModel.IContainer components = null;

        public ProcessingForm(ProcessingTask task)
        { 
            InitializeComponent();
            m_statusStat.UseCompatibleTextRendering = false;
            this.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.White);
            m_task = task;
        }

        private System.Threading.CancellationTokenSource CancelTokenSource { get; set; }
        public bool Unauthorized { get; set; }

        public void SetCountDownMsg(string msg)
        {
            UpdateStatusText(msg);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The chain starts here, not in OnLoad, so the window is already visible while the
            // first await runs.
            TriggerTask();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both buttons stay hidden unless TriggerTask reaches its catch block, which reveals
            // OK.
            m_btnStop.Enabled = m_btnStop.Visible = false;
            m_btnOK.Enabled = m_btnOK.Visible = false;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            ClearCancelTokenSource();
        }

        private void ButtonStop_Click(object sender, EventArgs e)
        {
            if (CancelTokenSource != null)
            {
                m_btnStop.Enabled = false;
                CancelTokenSource.Cancel();
            }
        }

        private void ClearCancelTokenSource()
        {
            try { if (CancelTokenSource != null) CancelTokenSource.Dispose(); }
            finally { CancelTokenSource = null; } // try..finally gurantee clear ref var
        }

        private void UpdateStatusText(String text)
        {
            int stauHeight = m_statusStat.Height;

            // The delegate calls this same method again, so a call from a worker thread runs once
            // more, synchronously, on the UI thread and takes the else branch there.
            var del = new System.Windows.Forms.MethodInvoker(() => UpdateStatusText(text));
            int heightDiff = 0;
            if (InvokeRequired) // if the calling thread is not thread that manage the form &handle? 
                Invoke(del);
            else
            {
                // A single & is doubled so the label shows it literally instead of treating it as
                // a mnemonic prefix.
                if (text == null)
                    m_statusStat.Text = "";
                else
                    m_statusStat.Text = text.Replace("&", "&&");
                // If the label resizes to fit the new text, the form grows or shrinks by the same
                // amount.
                heightDiff = m_statusStat.Height - stauHeight;
                Height += heightDiff;
            }
        }

        private void CloseDialog()
        {
            // this provide workaround solution to known mono issue that entity framework will set the 
            // handler member variable's reference to null before the DB insert commited.

            m_task.CleanUp();

            // CleanUp has already run before this thread check, so a call from a worker thread
            // runs it a second time inside the invoked call.
            var del = new System.Windows.Forms.MethodInvoker(() => CloseDialog());
            if (InvokeRequired)
                Invoke(del);
            else
            {
                this.Close();
            }
        }

        private async void TriggerTask()
        {
            ProcessingTask todoTask = m_task;
            try
            {
                while (todoTask != null)
                {
                    UpdateStatusText(todoTask.ProcessingMsg);
                    // The result is stored on each task in the chain, so the caller can read it
                    // from the task objects after the dialog closes.
                    todoTask.ResultData = await DoAsyncTask(todoTask);

                    todoTask = todoTask.SuccessBranch;
                }
                CloseDialog();
            }
            catch (Exception e)
            {
                var exception = e as ProcessingException;
                string msg = e.Message;
                if (exception != null)
                {
                    // A null APICallResult becomes 0, which matches none of the three status codes
                    // tested below.
                    HttpStatusCode statusCode = (HttpStatusCode)(exception.APICallResult ?? 0);
                    // The flag is set on the first task in the chain, which the caller of
                    // ProcessingDialog holds, so it can still be read after ShowDialog returns.
                    m_task.Unauthorized = Unauthorized = exception.OrigE is UnauthorizedAccessException || 
                        statusCode == HttpStatusCode.Unauthorized || 
                        statusCode == HttpStatusCode.Forbidden || 
                        statusCode == HttpStatusCode.NonAuthoritativeInformation;
                    msg = exception.FailingMessage;
                }
                UpdateStatusText(msg);
                // The button's DialogResult is OK, so clicking it ends the modal ShowDialog call.
                m_btnOK.Enabled = m_btnOK.Visible = true;
                m_progressImage.Image = System.Drawing.SystemIcons.Error.ToBitmap();
            }
        }

        private async Task<object> DoAsyncTask(ProcessingTask task)
        {
            return await task.DoAsyncTask();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessingForm));
            this.m_progressImage = new System.Windows.Forms.PictureBox();
            this.m_btnStop = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_msgIcon = new System.Windows.Forms.PictureBox();
            this.m_statusStat = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_progressImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_msgIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // m_progressImage
            // 
            resources.ApplyResources(this.m_progressImage, "m_progressImage");
            this.m_progressImage.Name = "m_progressImage";
            this.m_progressImage.TabStop = false;
            // 
            // m_btnStop
            // 
            resources.ApplyResources(this.m_btnStop, "m_btnStop");
            this.m_btnStop.Name = "m_btnStop";
            this.m_btnStop.UseVisualStyleBackColor = true;
            this.m_btnStop.Click += new System.EventHandler(this.ButtonStop_Click);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            // 
            // m_msgIcon
            // 
            resources.ApplyResources(this.m_msgIcon, "m_msgIcon");
            this.m_msgIcon.Name = "m_msgIcon";
            this.m_msgIcon.TabStop = false;
            // 
            // m_statusStat
            // 
            resources.ApplyResources(this.m_statusStat, "m_statusStat");
            this.m_statusStat.Name = "m_statusStat";
            // 
            // ProcessingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_statusStat);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnStop);
            this.Controls.Add(this.m_progressImage);
            this.Controls.Add(this.m_msgIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessingForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.m_progressImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_msgIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    public class ProcessingDialog : IProcessingDialog
    {
        public ProcessingDialog(string titleString)
        {
            TitleString = titleString;
        }

        private string TitleString
        {
            get;
            set;
        }

        /// <summary>
        /// If the precheck returns false, no form is created and the task never runs.
        /// </summary>
        public void ProcessingTask(ProcessingTask task, Func<bool> precheck)
        {
            if (precheck != null && !precheck())
                return;
            task.Unauthorized = false;

            using (ProcessingForm dlg = new ProcessingForm(task))
            {
                dlg.Text = TitleString;
                // Only the first task gets the form as its sink; ICountDown messages are routed
                // through UpdateStatusText. Later tasks in the chain keep whatever CountDown they
                // already had.
                task.CountDown = dlg;
                dlg.ShowDialog();
            }
        }
    }

    /// <summary>
    /// An ICountDown that discards every message, for a task that runs with no form attached.
    /// </summary>
    public class CountDownNull : ICountDown
    {

        public void SetCountDownMsg(string msg)
        {           
        }
    }

    // special for C# project
    // resemble AsyncTask.java thang
    public class ProcessingTask
    {
        public delegate Task<object> DoTaskAsyncDelegate(object taskData);
        public delegate Task<object> DoTaskAsyncCountDownDelegate(object taskData, ICountDown countDown);
        public ProcessingTask()
        {
            ShowButton = false;
        }
        public event DoTaskAsyncDelegate DoActualTaskAsync;
        public event DoTaskAsyncCountDownDelegate DoActualTaskAsyncCountdown;

        /// <summary>
        /// The next task, run only if this one completes without throwing; null ends the chain.
        /// </summary>
        public ProcessingTask SuccessBranch { get; set; }
        public String ProcessingMsg { get; set; }
        public String FailingMsg { get; set; }
        public bool ShowButton { get; set; }
        public object TaskData { get; set; }
        public object ResultData { get; set; }
        public bool Success { get; set; }
        public ICountDown CountDown { get; set; }
        public bool Unauthorized { get; set; }

        /// <summary>
        /// DoActualTaskAsync wins when both events have handlers, and null is returned when neither
        /// does. With several handlers on one event, only the task returned by the last handler is
        /// awaited.
        /// </summary>
        public async Task<object> DoAsyncTask()
        {
            if (DoActualTaskAsync != null)
                return await DoActualTaskAsync(TaskData);
            if (DoActualTaskAsyncCountdown != null)
                return await DoActualTaskAsyncCountdown(TaskData, CountDown);
            else
                return null;
        }

        public void CleanUp()
        {
            // provide workaround solution to known mono issue that 
            // entity framework will set the handler member variable's reference to null before the DB insert commited.
            // the solution is to keep a reference to the delegate.
            // this function is called by privolia control ProcessingForm 
            DoActualTaskAsync = null;
            DoActualTaskAsyncCountdown = null;
        }
    }

    public class ProcessingException : Exception
    {
        /// <summary>
        /// The base Exception gets no message, so TriggerTask shows FailingMessage instead of
        /// Message, and it tests OrigE for UnauthorizedAccessException.
        /// </summary>
        public ProcessingException(string msg, Exception e)
        {
            FailingMessage = msg;
            OrigE = e;
        }

        public string FailingMessage { get; set; }
        public Exception OrigE { get; set; }
        public object APICallResult { get; set; }
    }
}
