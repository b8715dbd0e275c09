using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Pendo;
using Sage.Zenvato.BusinessLogic.PriteBex;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.ConnectedBridge.OrgService;
using Sage.Zenvato.UI.Controls.CloudOnboarding;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    public partial class ServiceProgressWindow : SimpleCloudWizardPage
    {
        /// <summary>
        /// When shouldConnectForMigration is true, a successful provisioning also renews the PriteBex
        /// licences and updates admin permissions before the page moves on.
        /// </summary>
        public ServiceProgressWindow(bool shouldConnectForMigration = false)
        {
            InitializeComponent();
            ShouldConnectForMigration = shouldConnectForMigration;
        }

        /// <summary>
        /// Set only after provisioning returns Ok. It keeps its default Guid.Empty if the wizard is
        /// cancelled.
        /// </summary>
        public Guid CloudUserId { get; private set; }

        private bool ShouldConnectForMigration { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            InitializeTextResources();
            // ProvisionAccountHelper is async void, so OnLoad does not wait for it. The page is
            // shown while provisioning runs.
            ProvisionAccountHelper();
        }

        /// <summary>
        /// Loops until provisioning returns Ok, the service reports unavailable, or the user picks
        /// Cancel. Each retry calls ProvisionAccount again with the same login and name, with no
        /// delay.
        /// </summary>
        private async void ProvisionAccountHelper()
        {
            bool retry = true;
            while (retry)
            {
                var result = await ConnectedBridgeService.Instance.ProvisionAccount(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);

                if (result.BridgeResult == BridgeResult.Success)
                {
                    retry = false;
                    // The sync result is not checked, so the wizard still moves on if all three
                    // attempts fail.
                    await SyncAccountOwnerWithRetry();

                    if (ShouldConnectForMigration)
                    {
                        await MigratePriteBexHelper();
                        await UpdateOrgServicePermissionsForAdmins();
                    }

                    // An Ok result is expected to carry a UserId; UserId.Value throws if it is
                    // null.
                    Invoke(new Action(() =>
                    {
                        // Set the user id in case we need it in later 
                        CloudUserId = result.UserId.Value;
                        Next();
                    }));
                }
                else
                {
                    // When the service is unavailable, no retry is offered and the wizard is
                    // cancelled.
                    if (ConnectedBridgeService.Instance.IsServiceUnavailable)
                    {
                        MessageBox.Show(ResourceManager.Instance.GetString("ForceCompanyOnboarding.CompanyInformation.ServiceOffline"),
                            ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption.SageDrive"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        retry = false;

                        Invoke(new Action(() =>
                        {
                            CancelWizard(false);
                        }));

                        break;
                    }

                    DialogResult dialogResult = MessageBox.Show("Account registration failed.", "Sage 50", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.Cancel)
                    {
                        retry = false;
                        Invoke(new Action(() =>
                        {
                            CancelWizard(false);
                        }));
                    }
                }
            }

        }

        #region PriteBex 

        /// <summary>
        /// Loads every user in the company and keeps only the eligible ones. The update call is
        /// skipped when none qualify.
        /// </summary>
        private async Task UpdateOrgServicePermissionsForAdmins()
        {
            // Force the update of permissions for the eligible users in the company.

            UserList users = new UserList();

            // We collect only eligible users
            List<User> eligibleUsers = new List<User>();
            foreach (User user in users)
            {
                if (CloudServiceModel.IsEligibleForAccountPermissionUpdate(user))
                {
                    eligibleUsers.Add(user);
                }
            }

            // Update the permissions of eligible users
            if(eligibleUsers.Any())
            {
                await UserManagement.UpdateAccountUserPermissions(eligibleUsers, true, true, true);
            }
        }

        /// <summary>
        /// Helper method to migrate PriteBex at the end of the migration process.
        /// </summary>
        /// <returns></returns>
        private async Task<Result> MigratePriteBexHelper()
        {
            // Unknown is returned when the company is not being migrated or is not onboarded to
            // PriteBex, so it is never mistaken for Ok. The caller ignores the result.
            Result response = new Result() { BridgeResult = BridgeResult.Unknown };

            // Logic to check if the company is onboarded to PriteBex, and the account is being migrated
            bool isPriteBexOnboarded = PriteBexModel.IsPriteBexOnboarded();
            // Counts as a migration when the account was not provisioned with V3.
            bool isMigration = !CloudServiceModel.AccountProvisionedWithV3();

            if (isMigration && isPriteBexOnboarded)
            {
                bool retry = true;
                while (retry)
                {
                    response = await ConnectedBridgeService.Instance.UpdateHRProductSubscriptionLicenses();
                    if (response.BridgeResult == BridgeResult.Success)
                    {
                        retry = false;
                    }
                    else
                    {
                        // Display a message saying the onboarding wasn't successful
                        DialogResult dialogResult = MessageBox.Show(ResourceManager.Instance.GetString("PriteBex.ShowSageHRUI.OnboardingException"), ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption.SageDrive"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                        // Cancel keeps the last failed response, and provisioning still continues.
                        if (dialogResult == DialogResult.Cancel)
                        {
                            retry = false;
                        }
                    }
                }
            }
            return response;
        }
        #endregion

        private void InitializeTextResources()
        {
            m_ConnectTitleLabel.Text = ResourceManager.Instance.GetString("CloudOnboarding.ServiceProgressWindow.BodyPanel.Description");
        }

        private void ServiceProgressWindow_Load(object sender, EventArgs e)
        {
            if (Company.Instance.IsSageDriveInUse)
            {
                PendoTracking.Interact("MigrationCloudOnboardingServiceProgressPage");
            }
            else
            {
                PendoTracking.Interact("CloudOnboardingServiceProgressPage");
            }
        }

        #region Cloud Bug WORKAROUND 

        /// <summary>
        /// A helper method that syncs the account owner with retry logic.
        /// </summary>
        private async Task<bool> SyncAccountOwnerWithRetry()
        {
            // Waits 1250, 2500, then 3750 ms before attempts one to three, 7500 ms in all, and
            // returns false if every attempt fails.
            bool success = false;
            int count = 0;
            while (!success && count < 3)
            {
                // Hitting account synce too fast after account provisioning creates a race condition, so introduce a delay.
                await Task.Delay(1250 * (count + 1));

                success = await Sage.Zenvato.ConnectedBridge.OrgService.OrgService.Instance.SyncAccountOwner();
                count++;
            }
            return success;
        }
        #endregion
    }
}
