/*
 * Shows download progress in a dialog that opens with a marquee bar and the in-progress text.
 * Callers report the outcome through ShowDialogProgressMessage, which can be called from any
 * thread because it hands itself to the UI thread. A failure shows Retry and Cancel, and a success
 * shows the two exit buttons. Either outcome fills the bar. Retry and the exit buttons close the
 * form with their DialogResult. Cancel first runs the CancelButtonPressed subscribers and then
 * closes the form only while the failure state is shown.
 */
using Sage.Zenvato.ClientSync.Properties;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.Windows.Forms;

namespace Sage.Zenvato.ClientSync.UI
{
    public class DownloadingDialog : ZenvatoDialog
    {
        public enum ProgressMessage
        {
            DownloadFail = 0,
            DownloadInProgress = 1,
            DownloadSuccess = 2,
        }

        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar;
        private Label label;
        private Timer timer;
        private Button m_RetryButton;
        private Button m_CancelButton;
        private Label m_ProgressMessage;
        private Button m_buttonExit;
        private Button m_buttonExitLater;

        public DownloadingDialog()
        {
            InitializeComponent();
            // Putting the dialog in the in-progress state hides and disables all four buttons, so
            // nothing can be clicked until an outcome is reported.
            ShowDialogProgressMessage(ProgressMessage.DownloadInProgress);
        }

        public ProgressBar Bar
        {
            get { return progressBar; }
            set { progressBar = value; }
        }

        /// <summary>
        /// Set to true only by a failure message, and read by OnCancelClicked to decide whether to
        /// close after notifying subscribers.
        /// </summary>
        private bool CloseOnCancel { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Reset each time the form is shown, so a Cancel click does not close the form until a
            // later failure message sets this again.
            this.CloseOnCancel = false;
        }

        #region Progress Bar messages
        private delegate void ProgressMessageDelegate(ProgressMessage message);

        public void ShowDialogProgressMessage(ProgressMessage message)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the UI thread has rerun
                // this method with the same message.
                this.Invoke(new ProgressMessageDelegate(ShowDialogProgressMessage), new object[] { message });
                return;
            }

            m_ProgressMessage.Text = GetProgressDialogText(message);
            // Each button's Visible and Enabled follow the message: a failure shows Cancel and
            // Retry, a success shows Exit and Exit Later, and in-progress shows none.
            m_CancelButton.Visible = message == ProgressMessage.DownloadFail;
            m_CancelButton.Enabled = message == ProgressMessage.DownloadFail;
            m_RetryButton.Visible = message == ProgressMessage.DownloadFail;
            m_RetryButton.Enabled = message == ProgressMessage.DownloadFail;
            m_buttonExit.Visible = message == ProgressMessage.DownloadSuccess;
            m_buttonExit.Enabled = message == ProgressMessage.DownloadSuccess;
            m_buttonExitLater.Visible = message == ProgressMessage.DownloadSuccess;
            m_buttonExitLater.Enabled = message == ProgressMessage.DownloadSuccess;

            this.CloseOnCancel = message == ProgressMessage.DownloadFail;
            // Only the two final outcomes replace the marquee with a continuous bar at 100, which
            // is the ProgressBar default Maximum, so the bar shows full.
            if((message == ProgressMessage.DownloadSuccess) || (message == ProgressMessage.DownloadFail))
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Value = 100;
            }
            this.BringToFront();
        }       

        /// <summary>
        /// Maps each enum value to its resource string, and returns an empty string for any value
        /// outside the three cases.
        /// </summary>
        private string GetProgressDialogText(ProgressMessage message)
        {
            string text = string.Empty;

            switch (message)
            {
                case ProgressMessage.DownloadFail:
                    text = Resources.MSG_DOWNLOAD_FAILED;
                    break;

                case ProgressMessage.DownloadInProgress:
                    text = Resources.MSG_DOWNLOAD_IN_PROGRESS;
                    break;

                case ProgressMessage.DownloadSuccess:
                    text = Resources.MSG_DOWLOAD_SUCCESS;
                    break;
            }

            return text;
        }
        #endregion

        #region Cancel Methods
        private SafeDelegate m_CancelEvent;

        /// <summary>
        /// Handlers are stored in m_CancelEvent through the SafeDelegate combine and remove helpers
        /// rather than in a compiler-generated delegate field.
        /// </summary>
        public event EventHandler CancelButtonPressed
        {
            add
            {
                m_CancelEvent = SafeDelegate.CombineUnique(m_CancelEvent, value);
            }
            remove
            {
                m_CancelEvent = SafeDelegate.Remove(m_CancelEvent, value);
            }
        }

        /// <summary>
        /// Shared by Retry, Exit and Exit Later, whose DialogResult values (Retry, Yes, No) tell
        /// the caller which button closed the form.
        /// </summary>
        private void CloseOnClickEventHandler(object sender, EventArgs e)
        {
            Close();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            if (m_CancelEvent != null)
            {
                // Subscribers run before any close, so they still see an open form.
                m_CancelEvent.InvokeSafe(this, EventArgs.Empty);
            }

            if (CloseOnCancel)
            {
                this.Close();
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components owns the timer, so disposing it releases the timer with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in which the bar starts in Marquee style, the Retry button starts
        /// hidden, and each SetChildIndex call moves that control to the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar = new ProgressBar();
            this.label = new Label();
            this.timer = new Timer(this.components);
            this.m_RetryButton = new Button();
            this.m_CancelButton = new Button();
            this.m_ProgressMessage = new Label();
            this.m_buttonExit = new Button();
            this.m_buttonExitLater = new Button();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(206, 31);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(9, 21);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(406, 16);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 0;
            // 
            // label
            // 
            this.label.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(12, 55);
            this.label.MaximumSize = new System.Drawing.Size(248, 55);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(0, 13);
            this.label.TabIndex = 1;
            // 
            // timer
            // 
            this.timer.Enabled = true;
            // 
            // m_RetryButton
            // 
            this.m_RetryButton.DialogResult = DialogResult.Retry;
            this.m_RetryButton.Location = new System.Drawing.Point(259, 140);
            this.m_RetryButton.Name = "m_RetryButton";
            this.m_RetryButton.Size = new System.Drawing.Size(75, 23);
            this.m_RetryButton.TabIndex = 4;
            this.m_RetryButton.Text = "Retry";
            this.m_RetryButton.UseVisualStyleBackColor = true;
            this.m_RetryButton.Visible = false;
            this.m_RetryButton.Click += new EventHandler(this.CloseOnClickEventHandler);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(340, 140);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 5;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new EventHandler(this.OnCancelClicked);
            // 
            // m_ProgressMessage
            // 
            this.m_ProgressMessage.Location = new System.Drawing.Point(6, 55);
            this.m_ProgressMessage.Name = "m_ProgressMessage";
            this.m_ProgressMessage.Size = new System.Drawing.Size(409, 38);
            this.m_ProgressMessage.TabIndex = 8;
            this.m_ProgressMessage.Text = "Sage 50 Payroll Sync Wizard is downloading. This may take several minutes. Please wait.";
            // 
            // m_buttonExit
            // 
            this.m_buttonExit.DialogResult = DialogResult.Yes;
            this.m_buttonExit.Location = new System.Drawing.Point(76, 140);
            this.m_buttonExit.Name = "m_buttonExit";
            this.m_buttonExit.Size = new System.Drawing.Size(110, 23);
            this.m_buttonExit.TabIndex = 9;
            this.m_buttonExit.Text = "Exit Sage 50 Now";
            this.m_buttonExit.UseVisualStyleBackColor = true;
            this.m_buttonExit.Click += new EventHandler(this.CloseOnClickEventHandler);
            // 
            // m_buttonExitLater
            // 
            this.m_buttonExitLater.DialogResult = DialogResult.No;
            this.m_buttonExitLater.Location = new System.Drawing.Point(244, 140);
            this.m_buttonExitLater.Name = "m_buttonExitLater";
            this.m_buttonExitLater.Size = new System.Drawing.Size(110, 23);
            this.m_buttonExitLater.TabIndex = 10;
            this.m_buttonExitLater.Text = "Exit Sage 50 Later";
            this.m_buttonExitLater.UseVisualStyleBackColor = true;
            this.m_buttonExitLater.Click += new EventHandler(this.CloseOnClickEventHandler);
            // 
            // DownloadingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(430, 186);
            this.ControlBox = false;
            this.Controls.Add(this.m_buttonExitLater);
            this.Controls.Add(this.m_buttonExit);
            this.Controls.Add(this.m_ProgressMessage);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_RetryButton);
            this.Controls.Add(this.label);
            this.Controls.Add(this.progressBar);
            this.Name = "DownloadingDialog";
            this.Text = "Sage 50 Payroll Sync Wizard";
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.label, 0);
            this.Controls.SetChildIndex(this.m_RetryButton, 0);
            this.Controls.SetChildIndex(this.m_CancelButton, 0);
            this.Controls.SetChildIndex(this.m_ProgressMessage, 0);
            this.Controls.SetChildIndex(this.m_buttonExit, 0);
            this.Controls.SetChildIndex(this.m_buttonExitLater, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
