/*
 * Shows a small modal dialog with a spinner while one vendor is uploaded to or deleted from
 * AIDocCapture on a BackgroundWorker. Work starts when the dialog is first shown. When it
 * finishes, the dialog closes itself by setting DialogResult: OK if no exception escaped,
 * otherwise Cancel. On failure it logs the error and can show a message box. The status and error
 * resource keys are built from the action's enum name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.Zenvato.AIDocCapture.VendorSync.VendorSyncHelper;

namespace Sage.Zenvato.AIDocCapture.UI.VendorSync
{
    public class VendorSyncProgress : ZenvatoDialog
    {
        #region Fields

        private readonly Vendor m_vendor;
        private readonly VendorSyncAction m_action;
        private readonly bool m_showError;

        private IContainer components;
        private Label m_lblStatus;
        private PictureBox m_progressSpinner;
        private BackgroundWorker m_backgroundWorker;

        #endregion Fields

        #region Constructors

        public VendorSyncProgress(Vendor vendor, VendorSyncAction action, bool showError)
        {
            m_showError = showError;
            m_vendor = vendor;
            m_action = action;
            InitHelper();
        }

        #endregion Constructors

        #region Methods

        private void InitHelper()
        {
            InitializeComponent();
            Text = ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption");
            // The key comes from the action name, so Upload reads
            // "AIDocCapture.VendorSync.UploadText".
            m_lblStatus.Text = ResourceManager.Instance.GetString($"AIDocCapture.VendorSync.{m_action}Text");
        }

        private void SyncVendorToAIDC()
        {
            m_backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The work starts here rather than in the constructor, so the spinner is on screen before
        /// the background work begins.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            SyncVendorToAIDC();
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Any action other than Upload or Delete does nothing, and the dialog then closes with
            // OK.
            switch (m_action)
            {
                case VendorSyncAction.Upload:
                    UploadVendor(m_vendor);
                    break;

                case VendorSyncAction.Delete:
                    DeleteVendor(m_vendor);
                    break;
            }
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown by UploadVendor or DeleteVendor in DoWork reaches this handler
            // as e.Error instead of propagating.
            if (e.Error != null)
            {
                ZenvatoLogFile.Instance.ErrorFormat(
                    LogFile.LogCategory.AIDocCapture,
                    "Vendor sync to AIDC failed in background worker. Action: {0}, VendorId: {1}.",
                    m_action,
                    m_vendor.ID);

                if (m_showError)
                {
                    MessageBox.Show(
                        ResourceManager.Instance.GetString($"AIDocCapture.VendorSync.{m_action}Error"),
                        ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }

            // Setting DialogResult closes the modal dialog, so the caller can read OK for success
            // and Cancel for failure.
            DialogResult = e.Error == null ? DialogResult.OK : DialogResult.Cancel;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VendorSyncProgress));
            m_lblStatus = new Label();
            m_progressSpinner = new PictureBox();
            m_backgroundWorker = new BackgroundWorker();
            ((ISupportInitialize)m_progressSpinner).BeginInit();
            SuspendLayout();
            //
            // m_advisorNotificationIcon
            //
            m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_advisorNotificationIcon.Location = new Point(117, 31);
            m_advisorNotificationIcon.OnModalWindow = true;
            //
            // m_lblStatus
            //
            m_lblStatus.Font = new Font("Segoe UI", 8.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_lblStatus.Location = new Point(42, 29);
            m_lblStatus.Name = "m_lblStatus";
            m_lblStatus.Size = new Size(275, 58);
            m_lblStatus.TabIndex = 0;
            m_lblStatus.Text = "<None>";
            //
            // m_progressSpinner
            //
            m_progressSpinner.BackgroundImageLayout = ImageLayout.None;
            m_progressSpinner.Image = (Image)resources.GetObject("m_progressSpinner.Image");
            m_progressSpinner.Location = new Point(20, 29);
            m_progressSpinner.Name = "m_progressSpinner";
            m_progressSpinner.Size = new Size(16, 16);
            m_progressSpinner.SizeMode = PictureBoxSizeMode.AutoSize;
            m_progressSpinner.TabIndex = 18;
            m_progressSpinner.TabStop = false;
            //
            // m_backgroundWorker
            //
            m_backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
            //
            // VendorSyncProgress
            //
            AutoScaleDimensions = new SizeF(9f, 20f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(335, 103);
            ControlBox = false;
            Controls.Add(m_progressSpinner);
            Controls.Add(m_lblStatus);
            IsModal = true;
            KeyPreview = true;
            Name = "VendorSyncProgress";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Sage 50 Accounting";
            Controls.SetChildIndex(m_lblStatus, 0);
            Controls.SetChildIndex(m_progressSpinner, 0);
            Controls.SetChildIndex(m_advisorNotificationIcon, 0);
            ((ISupportInitialize)m_progressSpinner).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Methods
    }
}
