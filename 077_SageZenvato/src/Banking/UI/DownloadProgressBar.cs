/*
 * Shows a modal wait dialog that downloads bank transactions on a background worker once it
 * appears, then closes itself and leaves the result in BankTrans for the caller. The constructor
 * stores the manager, the account GUID and the last transaction ID, and DoWork passes them to
 * DownloadTransactions. On completion, any error is logged and BankTrans is cleared. If the inner
 * exception is an HTTP 401 and a manual key refresh succeeds, the worker runs again instead of the
 * dialog closing. Any other error shows a warning box before the dialog closes.
 */
#region

using System;
using System.Windows.Forms;
using Sage.CloudServices.Client.Common.Utils;
using Helpers = Sage.CloudServices.Client.Common.Utils.Helpers;
using Sage.BankingCloud.Client.Models;
using Sage.Zenvato.Banking.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.Common;

#endregion

namespace Sage.Zenvato.Banking.UI
{
    public class DownloadProgressBar : BaseZenvatoForm
    {
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private Label lblText;

        private BankingCloudManager Manager { get; set; }
        private string Sage50AccountGUID { get; set; }
        private string LastTransactionID { get; set; }
        public BankTransactions BankTrans { get; set; }
        
        #region Constructor

        public DownloadProgressBar(BankingCloudManager mgr, string sage50AccountGUID, string lastTransactionID)
        {
            InitializeComponent();

            Manager = mgr;
            Sage50AccountGUID = sage50AccountGUID;
            LastTransactionID = lastTransactionID;

            ShowIcon = false;
            Text = ResourceManager.Instance.GetString("MessageBoxDefaultCaption");
            lblText.Text = ResourceManager.Instance.GetString("BankingCloud.Download.Progress");
        }

        #endregion

        #region Events

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Starting the download here rather than in the constructor means the form is already
            // on screen when the completion handler closes it.
            backgroundWorker.RunWorkerAsync();
        }
        
        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // If Manager is null, BankTrans keeps its previous value and the completion handler
            // closes the dialog without reporting an error.
            if (Manager != null)
                BankTrans = Manager.DownloadTransactions(Sage50AccountGUID, LastTransactionID);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Moves the call onto the UI thread when needed, because this handler shows message
            // boxes and closes the form.
            if (InvokeRequired)
                Invoke((MethodInvoker)(() => { backgroundWorker_RunWorkerCompleted(sender, e); }));
            else
            {
                // This flag is set only when a 401 is followed by a successful key refresh, and it
                // makes the dialog download again instead of closing.
                bool retryTest = false;

                if (e.Error != null)
                {
                    ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Navigation, "Unexpected error getting all transactions from the web request - Banking Cloud:\n{0}", Helpers.ExceptionInfoWithWebResponse(e.Error));
                    
                    if (e.Error.InnerException != null 
                        && Helpers.CheckWebException(e.Error.InnerException, System.Net.HttpStatusCode.Unauthorized))
                    {
                        if (BankingCloudManager.ManualKeyRefresh(Manager.BankingCloudSysPrefs))
                            retryTest = true;
                    }
                    else
                    {
                        ZenvatoMessageBox.Show(NativeWindow.FromHandle(Win32.GetActiveWindow()),
                            0, ResourceManager.Instance.GetString("BankingCloud.Download.Error"), MessageBoxIcon.Warning, MessageBoxExButtons.OK);
                    }
           
                    // BankTrans is cleared on every error, including before a retry, so a caller
                    // never reads a result left over from an earlier run after the dialog closes.
                    BankTrans = null;
                }

                if (retryTest)
                    backgroundWorker.RunWorkerAsync();
                else
                    Close();
            }
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(42, 31);
            this.m_advisorNotificationIcon.UseWaitCursor = true;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblText.Location = new System.Drawing.Point(12, 23);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(229, 13);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Downloading bank transactions, please wait...";
            this.lblText.UseWaitCursor = true;
            // 
            // DownloadProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(266, 62);
            this.ControlBox = false;
            this.Controls.Add(this.lblText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IsModal = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadProgressBar";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sage 50 Accounting";
            this.UseWaitCursor = true;
            this.Controls.SetChildIndex(this.lblText, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
