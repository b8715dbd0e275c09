/*
 * Shows a modal dialog with a marquee progress bar while the dashboard data is serialized on a
 * thread-pool thread. The Load handler awaits DoSerialize and then sets DialogResult to OK, which
 * closes the dialog. The caller reads SerializedResult after the dialog returns.
 */
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.SageOverDrive;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.SageOverDrive
{
    /// <summary>
    /// Dialog that serializes the dashboard information while showing progress.
    /// </summary>
    public class DashboardMemoryMapSerializer : ZenvatoDialog
    {
        /// <summary>
        /// Stays null until DoSerialize finishes. It holds the UTF-8 JSON bytes from
        /// DashboardsMemoryMapHelper.Serialize.
        /// </summary>
        public byte[] SerializedResult;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Uses the Marquee style, so it shows activity but no percentage.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        private Label label1;

        public DashboardMemoryMapSerializer()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the form loads. Because the handler awaits, the UI thread stays free to
        /// animate the progress bar during the work.
        /// </summary>
        async void OverDriveProgressDialog_Load(object sender, EventArgs e)
        {
            await Task.Run(DoSerialize);
            // Setting DialogResult on a modal form closes it, so the dialog closes only after
            // serialization has finished.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// DashboardsMemoryMapHelper.Serialize runs synchronously on the pool thread.
        /// DialogResult is then set by the load handler back on the UI thread.
        /// </summary>
        private void DoSerialize()
        {
            SerializedResult = DashboardsMemoryMapHelper.Serialize();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit Dispose. Base cleanup runs
            // in every case.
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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(220, 31);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(67, 40);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(306, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(149, 83);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Processing Data.  Please Wait...";
            // 
            // DashboardMemoryMapSerializer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(444, 117);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar);
            this.Name = "DashboardMemoryMapSerializer";
            this.Text = "Office 365";
            this.Load += new System.EventHandler(this.OverDriveProgressDialog_Load);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
