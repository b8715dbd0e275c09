/*
 * Shows a modal dialog with a wait cursor, a status label and a spinner while an
 * IUserProvisionOperation runs, then closes itself. The constructor builds the controls, stores
 * the operation and copies its title and status message onto the window. When the form is first
 * shown, OnShown awaits the operation and then closes the dialog, whether the operation finished
 * or threw.
 */
using Sage.Zenvato.UI.Users.Forms.Helpers;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Users.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;

    public partial class ProvisionUsersProgressDialog : ZenvatoDialog
    {
        private readonly IUserProvisionOperation _operation;

        public ProvisionUsersProgressDialog(IUserProvisionOperation operation)
        {
            // InitializeComponent must run first, and _operation must be stored before
            // InitializeStaticResources reads it; a null operation leaves the designer's "<None>"
            // title and status in place.
            InitializeComponent();
            _operation = operation;
            this.InitializeStaticResources();
            
        }

        /// <summary>
        /// Starts the operation once the form is displayed; awaiting keeps the message loop running
        /// while it works, and Close follows whether the operation succeeded or its exception was
        /// logged.
        /// </summary>
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            await this.ExecuteOperationAsync();
            this.Close();
        }

        private void InitializeStaticResources()
        {
            if (_operation != null)
            {
                this.Text = _operation.WindowTitle;
                this.m_Status.Text = _operation.StatusMessage;
            }

            // The spinner image is read from the resources of the SageDriveProgress type under the
            // name "ProgressSpinner.Image".
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Sage.Zenvato.UI.SageDrive.SageDriveProgress));
            this.m_progressSpinner.Image = (Image)resources.GetObject("ProgressSpinner.Image");
        }

        private async Task ExecuteOperationAsync()
        {
            try
            {
                await _operation.ExecuteAsync();
            }
            catch (Exception ex)
            {
                // The exception is logged in full and not rethrown, so after a failure the dialog
                // closes just as it does after success.
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Core, "ProvisionUsersProgressDialog - ExecuteOperationAsync: Exception:\n{0}", ex.ToString());
            }
        }
    }
}
namespace Sage.Zenvato.UI.Users.Forms
{
    partial class ProvisionUsersProgressDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.m_Status = new System.Windows.Forms.Label();
            this.m_progressSpinner = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_progressSpinner)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(174, 31);
            this.m_advisorNotificationIcon.OnModalWindow = true;
            this.m_advisorNotificationIcon.UseWaitCursor = true;
            // 
            // m_Status
            // 
            this.m_Status.BackColor = System.Drawing.Color.Transparent;
            this.m_Status.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Status.Location = new System.Drawing.Point(42, 34);
            this.m_Status.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_Status.Name = "m_Status";
            this.m_Status.Size = new System.Drawing.Size(334, 46);
            this.m_Status.TabIndex = 0;
            this.m_Status.Text = "<None>";
            this.m_Status.UseWaitCursor = true;
            // 
            // m_progressSpinner
            // 
            this.m_progressSpinner.BackColor = System.Drawing.Color.Transparent;
            this.m_progressSpinner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_progressSpinner.Location = new System.Drawing.Point(20, 34);
            this.m_progressSpinner.Name = "m_progressSpinner";
            this.m_progressSpinner.Size = new System.Drawing.Size(16, 16);
            this.m_progressSpinner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_progressSpinner.TabIndex = 19;
            this.m_progressSpinner.TabStop = false;
            this.m_progressSpinner.UseWaitCursor = true;
            // 
            // ProvisionUsersProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(398, 105);
            this.ControlBox = false;
            this.Controls.Add(this.m_progressSpinner);
            this.Controls.Add(this.m_Status);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.IsModal = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ProvisionUsersProgressDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "<None>";
            this.UseWaitCursor = true;
            this.Controls.SetChildIndex(this.m_Status, 0);
            this.Controls.SetChildIndex(this.m_progressSpinner, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_progressSpinner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_Status;
        private System.Windows.Forms.PictureBox m_progressSpinner;
    }
}
