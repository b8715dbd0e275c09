using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sage.Collaboration;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Pendo;
using Sage.Zenvato.UI.Controls.CloudOnboarding;
using Sage.Zenvato.UI.CloudOnboarding.MigrationComponents;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    public partial class MigrateUsers : SimpleCloudWizardPage
    {
        private List<User> UserList;
        private List<string> CloudIdList;

        public MigrateUsers()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The order of CloudIdList fixes the row order. Each selected option at position i
            // belongs to CloudIdList[i].
            CloudIdList = CloudConnect.GetCloudIdsAuthorizedForCompanyCollaborationAccess(true);
            UserList = CloudConnect.GetUsersWithoutCloudIds();

            // Add the user to top of the list
            m_UserCardListPanel.AddUsers(CollaborationUtil.Instance.LastUserLogin, CloudIdList, UserList);
        }

        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            var selectedOptionList = m_UserCardListPanel.SelectedOptionList;

            // Check - everyone has an option
            if (selectedOptionList.Exists(x => x.Item1 == SELECTED_OPTION_TYPE.None))
            {
                CloudConnect.ShowAllCloudIdsNeedToBeAssigned();
                return;
            }

            // Check - no user can have ID multiple times.
            if (selectedOptionList.Where(x => x.Item1 == SELECTED_OPTION_TYPE.User).GroupBy(x => x.Item2).Count(x => x.Count() > 1) > 0)
            {
                CloudConnect.ShowYouCanOnlyMapToAUserOnce();
                return;
            }
            
            // Checking for remove
            List<string> cloudIdsForRemove = new List<string>();
            // This loop relies on one option per cloud ID, in the same order as CloudIdList.
            for (var i = 0; i < selectedOptionList.Count(); i++)
            {
                if (selectedOptionList[i].Item1 == SELECTED_OPTION_TYPE.Remove)
                {
                    cloudIdsForRemove.Add(CloudIdList[i]);
                }
            }

            // Check to confirm remove
            if (cloudIdsForRemove.Count > 0)
            {
                // Cancelling the confirmation returns before any user is updated or any access is
                // removed.
                using (var confirmationForm = new MigrationConfirmationMessage(cloudIdsForRemove))
                {
                    if (confirmationForm.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            // Then we are good, it is safe to process the rest and save stuff off
            int index = 0;
            // A non-zero return from RemoveCloudAccess puts the ID in this list, and the list is
            // shown in the message below.
            List<string> cloudIdsRemoved = new List<string>();

            foreach (var optionSelectionTuple in selectedOptionList)
            {
                switch (optionSelectionTuple.Item1)
                {
                    case SELECTED_OPTION_TYPE.User:
                        // Update user and save.
                        CloudConnect.UpdateCloudIDAndSave(UserList.First(x => x.UserID == optionSelectionTuple.Item2), CloudIdList[index]);
                        break;
                    case SELECTED_OPTION_TYPE.Remove:
                        // Remove cloud Id from the dataset
                        if (CloudConnect.RemoveCloudAccess(CloudIdList[index]) != 0)
                        {
                            cloudIdsRemoved.Add(CloudIdList[index]);
                        }
                        break;
                    case SELECTED_OPTION_TYPE.Create:
                        // Show new create user page and pass cloud Id to it and overwrite each times.
                        CloudConnect.CreateNewUserForMigration(this, CloudIdList[index]);
                        break;
                }
                // index must advance on every option, including ones with no matching case, to
                // stay aligned with CloudIdList.
                index++;
            }
            
            if(cloudIdsRemoved.Count > 0)
            {
                // Show cloud Ids that couldn't be removed from the database
                MessageBox.Show("Cloud access failed to be removed for: " + string.Join(", ", cloudIdsRemoved), "Attention");
                // Though we show this, we won't return because it's not big enough an issue for the user to be blocked of progressing with the migration.
            }
            Next();
        }
        
        private void MigrateUsers_Load(object sender, EventArgs e)
        {
            PendoTracking.Interact("MigrationCloudOnboardingMigrateUsersPage");
        }
    }
}
