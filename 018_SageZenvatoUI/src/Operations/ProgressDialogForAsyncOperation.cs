using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI.SageDrive;

namespace Sage.Zenvato.UI.Operations
{
    /// <summary>
    /// Progress dialog for displaying status during async long-running operations.
    /// This dialog is simple and automatically closes when the operation completes or faults.
    /// </summary>
    public class ProgressDialogForAsyncOperation : ZenvatoDialog
    {
        private readonly IAsyncOperationForProgressDialog _operation;
        private IContainer components;
        private Label m_Status;
        private PictureBox m_progressSpinner;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressDialogForAsyncOperation"/> class.
        /// </summary>
        /// <param name="operation">The async operation to execute</param>
        public ProgressDialogForAsyncOperation(IAsyncOperationForProgressDialog operation)
        {
            InitializeComponent();
            _operation = operation;
            InitializeStaticResources();
        }

        /// <summary>
        /// Handles when the dialog is shown - starts the async operation.
        /// Uses async void pattern for event handlers (recommended for UI events).
        /// </summary>
        protected async override void OnShown(EventArgs e)
        {
            // The operation starts only once the dialog is visible, so a modal ShowDialog caller
            // sees the status before any work begins.
            base.OnShown(e);

            // Execute the operation
            await ExecuteOperationAsync();

            // Close the dialog when operation completes or faults
            Close();
        }

        #region private methods

        /// <summary>
        /// Initializes static UI resources from the async operation.
        /// </summary>
        private void InitializeStaticResources()
        {
            if (_operation != null)
            {
                // A null operation leaves the designer placeholder text in the title and status
                // label.
                Text = _operation.WindowTitle;
                m_Status.Text = _operation.StatusMessage;
            }
            // The spinner image is read from the resources of SageDriveProgress, so it only
            // appears if that form keeps an entry named ProgressSpinner.Image.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SageDriveProgress));
            m_progressSpinner.Image = (Image)resources.GetObject("ProgressSpinner.Image");
        }

        #endregion

        #region async operations

        /// <summary>
        /// Executes the async operation in the background.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteOperationAsync()
        {
            // Every exception is caught and logged here, so OnShown always reaches Close and the
            // dialog cannot stay open after a failure.
            try
            {
                // Execute the operation - dialog closing is handled by ShowDialog() result or Close()
                await _operation.ExecuteAsync();
            }
            catch (Exception ex)
            {
                // The caller is not told of the failure; it appears only in the application log.
                Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.ErrorFormat(
                    Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.ApplicationInfo,
                    "ProgressDialogForAsyncOperation - ExecuteOperationAsync: Exception:\n{0}", ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.m_Status = new Label();
            this.m_progressSpinner = new PictureBox();
            ((ISupportInitialize)(this.m_progressSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new Point(174, 31);
            this.m_advisorNotificationIcon.OnModalWindow = true;
            this.m_advisorNotificationIcon.UseWaitCursor = true;
            // 
            // m_Status
            // 
            this.m_Status.BackColor = Color.Transparent;
            this.m_Status.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_Status.Location = new Point(42, 34);
            this.m_Status.Margin = new Padding(4, 0, 4, 0);
            this.m_Status.Name = "m_Status";
            this.m_Status.Size = new Size(334, 46);
            this.m_Status.TabIndex = 0;
            this.m_Status.Text = "<None>";
            this.m_Status.UseWaitCursor = true;
            // 
            // m_progressSpinner
            // 
            this.m_progressSpinner.BackColor = Color.Transparent;
            this.m_progressSpinner.BackgroundImageLayout = ImageLayout.None;
            this.m_progressSpinner.Location = new Point(20, 34);
            this.m_progressSpinner.Name = "m_progressSpinner";
            this.m_progressSpinner.Size = new Size(16, 16);
            this.m_progressSpinner.SizeMode = PictureBoxSizeMode.AutoSize;
            this.m_progressSpinner.TabIndex = 19;
            this.m_progressSpinner.TabStop = false;
            this.m_progressSpinner.UseWaitCursor = true;
            // 
            // ProgressDialogForAsyncOperation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(398, 105);
            this.ControlBox = false;
            this.Controls.Add(this.m_progressSpinner);
            this.Controls.Add(this.m_Status);
            this.Cursor = Cursors.WaitCursor;
            this.IsModal = true;
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "ProgressDialogForAsyncOperation";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "<None>";
            this.UseWaitCursor = true;
            this.Controls.SetChildIndex(this.m_Status, 0);
            this.Controls.SetChildIndex(this.m_progressSpinner, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            ((ISupportInitialize)(this.m_progressSpinner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
