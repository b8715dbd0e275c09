/*
 * Disconnects OverDrive from Office 365 while a marquee progress bar is shown: the Load handler
 * runs Disconnect on a thread-pool task and closes the dialog once it finishes. Disconnect turns
 * off data sync, saves the configuration, reports the outcome in a message box owned by the main
 * window and sets the O365Disconnect start flag.
 */
using System;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.Common;
using System.Threading.Tasks;
using Common = Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.OverDrive.CloudBackup
{
    public class O365Disconnect : ZenvatoDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;

        public O365Disconnect() {
            InitializeComponent();
        }

        private async void O365Disconnect_Load(object sender, EventArgs e) {
            // The await resumes on the UI thread, so Close runs there in every case, since
            // Disconnect catches all exceptions itself.
            await Task.Run(() => Disconnect());
            this.Close();
        }

        private void Disconnect() {
            // Turn off the flag to indicate that OverDrive's CBI/DS interface points should no longer be executed.
            CloudBackupStartInfo.Instance.ODConfig.DataSyncEnabled = false;
            // Data sync is switched off before the try block, so this setting stays false even if
            // saving fails.
            try {
                // Do not reset passwords - we don't want to delete the existing O365 account.
                CloudBackupStartInfo.Instance.ODConfig.SaveConfiguration(this, true);
                // This message box is shown on the UI thread, with the main window as owner.
                this.Invoke(new Action(() => ZenvatoMessageBox.Show(
                    ApplicationSession.MainWindow,
                    0L,
                    ResourceManager.Instance.GetString("OverDrive_Disconnected_Message"),
                    MessageBoxIcon.Asterisk)));
                CloudBackupStartInfo.Instance.SetFlag(CloudBackupStartInfo.StartFlag.O365Disconnect);
                // The company-level O365 setting is cleared only when no scheduled backups or data
                // sync remain.
                if (!Sage.OverDrive.Engine.OverDriveConfiguration.ScheduledBackupsOrDataSyncExist) {
                    Sage.OverDrive.Engine.OverDriveConfiguration.SageDriveCompanyHasO365Enabled = false;
                }
            } catch {
                // Invoke is needed because Disconnect runs off the UI thread; an exception from
                // saving or any later step in the try block ends here.
                this.Invoke(new Action(() => ZenvatoMessageBox.Show(
                    ApplicationSession.MainWindow,
                    0L,
                    "Disconnect failed.  Please try again later.",
                    MessageBoxIcon.Asterisk)));
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(220, 31);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(67, 40);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(306, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(156, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Disconnecting... Please Wait...";
            // 
            // O365Disconnect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 117);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Name = "O365Disconnect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Office 365";
            this.Load += new System.EventHandler(this.O365Disconnect_Load);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
