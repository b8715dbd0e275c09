/*
 * Runs the connect step of the Sage Network setup wizard as soon as the page loads. It fills the
 * hint label, then provisions an account unless the company is already onboarded, then authorizes;
 * each of these two steps has its own Retry/Cancel loop. When both succeed the wizard moves to the
 * next page. If the user picks Cancel, the wizard is cancelled. Any exception is logged, shown in
 * an error box and also cancels the wizard.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.SageNetwork.UI.SetupWizard
{
    public partial class ConnectingProgressWindow : SimpleCloudWizardPage
    {
        #region Constructor

        public ConnectingProgressWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Protected Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializeTextResources();
            
            // Not awaited because the method is async void, so OnLoad returns while provisioning
            // and authorization carry on.
            ProvisionSageNetworkAccountHelper();

        }

        #endregion

        #region Private methods

        private void InitializeTextResources()
        {
            m_ConnectTitleLabel.Text = Zenvato.Common.ResourceManager.Instance.GetString("SageNetworkOnboarding.ConnectingProgressWindow.Hint");
        }

        private async void ProvisionSageNetworkAccountHelper()
        {
            try
            {
                // Starts as true so that an already onboarded company skips provisioning and goes
                // straight to authorization.
                bool success = true;

                //only provision the account if the company is not onboarded yet
                if (!SageNetworkModel.IsSageNetworkOnboarded())
                {
                    success = await TryProvisionSageNetworkAccount();
                }

                // False here means the user cancelled provisioning, which has already cancelled
                // the wizard, so authorization is skipped.
                if (success)
                {
                    bool authorized = TryAuthorizeSageNetwork();
                    if (success && authorized)
                    {
                        // Both steps succeeded; Next is run through Invoke on the control's
                        // thread.
                        this.Invoke(new Action(() => { this.Next(); }));
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from onboarding checks, provisioning, authorization or navigation
                // ends the flow: it is logged with its full text, an error box is shown, and the
                // wizard is cancelled.
                var errorMsg = ResourceManager.Instance.GetString("SageNetworkOnboarding.Wizard.Failed");
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.SageNetworkLink, $"error launching setup wizard: \n{e.ToString()}");
                ShowOkDialog(errorMsg);
                this.Invoke(new Action(() => { this.CancelWizard(false);}));

            }
        }

        /// <summary>
        /// Repeats provisioning until it succeeds or the user picks Cancel, and returns true only
        /// on success. Choosing Cancel also cancels the wizard here, so the caller only has to stop
        /// on false.
        /// </summary>
        private async Task<bool> TryProvisionSageNetworkAccount()
        {
            bool retry = true;
            bool success = false;
            while (retry)
            {
                success = await SageNetworkController.ProvisionSageNetworkAccount();
                if (success)
                {
                    retry = false;
                }
                else
                {
                    if (ShowRetryCancelConfirmationDialog(ResourceManager.Instance.GetString("SageNetworkOnboarding.Wizard.Failed")) == DialogResult.Cancel)
                    {
                        retry = false;
                        this.Invoke(new Action(() => { this.CancelWizard(false); }));
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Same retry loop as TryProvisionSageNetworkAccount, but the authorization call here is
        /// synchronous and not awaited.
        /// </summary>
        private bool TryAuthorizeSageNetwork()
        {
            bool retry = true;
            bool success = false;
            while (retry)
            {
                success = SageNetworkModel.AuthorizeSageNetwork();
                if (success)
                {
                    retry = false;
                }
                else
                {
                    if (ShowRetryCancelConfirmationDialog(ResourceManager.Instance.GetString("SageNetworkOnboarding.Wizard.Failed") ) == DialogResult.Cancel)
                    {
                        retry = false;
                        this.Invoke(new Action(() => { this.CancelWizard(false); }));
                    }
                }
            }
            return success;
        }

        private DialogResult ShowRetryCancelConfirmationDialog(string message) {

            // Only a Cancel result stops the callers' retry loops; any other result, Retry
            // included, runs the step again.
            return ZenvatoMessageBox.Show(SageNetworkController.OwnerWindow,
                                             0L,
                                             message,
                                             MessageBoxIcon.Warning,
                                             MessageBoxExButtons.CancelRetry);
        }

        private void ShowOkDialog(string message)
        {
            // Error box with a single Ok button; its result is ignored because the caller cancels
            // the wizard right after.
            ZenvatoMessageBox.Show(SageNetworkController.OwnerWindow,
                                            0L,
                                            message,
                                            MessageBoxIcon.Error,
                                            MessageBoxExButtons.Ok);
        }

        #endregion

    }


}
