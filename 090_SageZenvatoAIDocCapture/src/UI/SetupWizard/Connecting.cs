/*
 * Runs the AIDocCapture provisioning as soon as the page loads, behind a title label and a wait
 * animation. OnLoad sets the title and starts TryProvisionAIDocCapture without waiting for it.
 * That method awaits ProvisionAIDocCaptureHelper again and again while it fails and the user picks
 * Retry. The helper creates the company, saves the returned id, then tries to enable email.
 * Whether provisioning succeeds, the user cancels or an exception escapes, the page ends by
 * calling CancelWizard(false) on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using Privolia.UI.Controls;
using Sage.Extraction.Model;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.AIDocCapture.UI.SetupWizard
{
    public class Connecting : SimpleCloudWizardPage
    {
        private IContainer components;
        private Label m_ConnectingTitleLabel;
        private CloudWait m_CloudWaitBar;

        /// <summary>
        /// Success is decided only by company creation and saving the id. Email enabling is
        /// attempted afterwards and its result is only logged.
        /// </summary>
        async Task<bool> ProvisionAIDocCaptureHelper()
        {
            bool success = false;
            var purchaseAutomationService = new PurchaseAutomationService();
            try
            {
                var response = await purchaseAutomationService.CreateAIDocCompany();
                // A null response, a null id, or an id whose text is empty or whitespace counts as
                // a failed create. The result is then false and only a debug line is logged.
                if (!string.IsNullOrWhiteSpace(response?.CustomerUniqueId?.ToString()))
                {
                    ZenvatoLogFile.Instance.Info(LogFile.LogCategory.AIDocCapture,
                            "AIDC Onboarding: Company create successful");

                    AIDocCaptureUtils.SaveConnectionInfo(response.CustomerUniqueId.ToString());

                    ZenvatoLogFile.Instance.Info(LogFile.LogCategory.AIDocCapture,
                        "AIDC Onboarding: SysPref saving successful");

                    // Set before email enabling, so an exception thrown by that later call is
                    // caught below and the method still returns true.
                    success = true;

                    if (await purchaseAutomationService.UpdateEmailAddressEnable(response.CustomerUniqueId.ToString(), true))
                    {
                        ZenvatoLogFile.Instance.Info(LogFile.LogCategory.AIDocCapture,
                             "AIDC Onboarding: Email enabling successful");
                    }
                    else
                    {
                        ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.AIDocCapture,
                                "AIDC Onboarding: Email enabling failed for Company Name:" + Sage50UIControlSupport.Instance.GetCompanyName() + ", Company Id: " +
                                ProductFunctions.Instance.AuthCompanyId);
                    }
                } //Company create success
                else
                {
                    ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.AIDocCapture,
                            "AIDC Onboarding: Company create failed for Company Name:" + Sage50UIControlSupport.Instance.GetCompanyName() + ", Company Id: " +
                            ProductFunctions.Instance.AuthCompanyId);
                }
                purchaseAutomationService = null;
            }
            catch (Exception e)
            {
                // Catches failures from the create call, from SaveConnectionInfo and from email
                // enabling. If the failure comes before success is set, the method returns false
                // and the retry prompt follows.
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.AIDocCapture,
                    "Error onboarding AIDC: \n" + e.ToString());
            }
            return success;
        }

        private bool GetConfirmationForRetry()
        {
            // Every button other than Cancel, in practice Retry, returns true and so runs another
            // provisioning attempt.
            return DialogResult.Cancel != ShowRetryCancelConfirmationDialog(ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Connecting.Failed"));
        }
        private async void TryProvisionAIDocCapture()
        {
            try
            {
                var provisioningFlag = false;
                do
                {
                    // Runs at least once. After a failure the loop repeats only when the user
                    // confirms a retry; a success ends it at once without asking.
                    provisioningFlag = await ProvisionAIDocCaptureHelper();
                }
                while (!provisioningFlag && GetConfirmationForRetry());

                // Execute on the UI thread so that the simple wizard can perform its visual workflow.
                Invoke((Action)delegate
                {
                    // Called through Invoke because the await may resume off the UI thread. The
                    // same close is used whether provisioning succeeded or the user gave up.
                    CancelWizard(false);
                });
            }
            catch (Exception e)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.AIDocCapture,
                    $"error onboarding: \n{e.ToString()}");
                // Reached only if an exception escapes the loop, for example from the dialogs,
                // since the helper catches its own errors.
                ShowOkDialog(ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Connecting.Failed"));
                Invoke((Action)delegate
                {
                    CancelWizard(false);
                });

            }
        }

        private DialogResult ShowRetryCancelConfirmationDialog(string message)
        {
            return ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow,
                 0L,
                 message,
                 MessageBoxIcon.Warning,
                 MessageBoxExButtons.RetryCancel);
        }
        private void ShowOkDialog(string message)
        {
            ZenvatoMessageBox.Show(AIDocCaptureController.OwnerWindow,
                 0L,
                 message,
                 MessageBoxIcon.Error,
                 MessageBoxExButtons.OK);
        }

        #region Constructors
        public Connecting()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Methods

        // When the window is first about to load and appear visually on the screen.
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            InitializeTextResources();
            // TryProvisionAIDocCapture is async void, so OnLoad returns while provisioning is
            // still running and the wait animation stays visible.
            TryProvisionAIDocCapture();
        }

        #region Form and Control Events

        private void InitializeTextResources()
        {
            m_ConnectingTitleLabel.Text = ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Connecting.Title");
        }

        #endregion Form and Control Events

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
            m_CloudWaitBar = new CloudWait();
            m_ConnectingTitleLabel = new Label();
            SuspendLayout();
            //
            // m_CloudWaitBar
            //
            m_CloudWaitBar.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_CloudWaitBar.BackColor = Color.Transparent;
            m_CloudWaitBar.Location = new Point(373, 226);
            m_CloudWaitBar.Margin = new Padding(4, 5, 4, 5);
            m_CloudWaitBar.Name = "m_CloudWaitBar";
            m_CloudWaitBar.Size = new Size(48, 10);
            m_CloudWaitBar.TabIndex = 14;
            //
            // m_ConnectingTitleLabel
            //
            m_ConnectingTitleLabel.AutoSize = true;
            m_ConnectingTitleLabel.BackColor = Color.Transparent;
            m_ConnectingTitleLabel.Font = new Font("Segoe UI", 14.25f, FontStyle.Bold);
            m_ConnectingTitleLabel.Location = new Point(64, 82);
            m_ConnectingTitleLabel.Name = "m_ConnectingTitleLabel";
            m_ConnectingTitleLabel.Size = new Size(637, 25);
            m_ConnectingTitleLabel.TabIndex = 12;
            m_ConnectingTitleLabel.Text = "<m_ConnectingTitleLabel>";
            //
            // Connecting
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(m_CloudWaitBar);
            Controls.Add(m_ConnectingTitleLabel);
            Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "Connecting";
            Size = new Size(784, 639);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Methods
    }
}
