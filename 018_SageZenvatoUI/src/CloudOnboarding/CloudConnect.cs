using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.Users.Forms;
using Sage.Collaboration.Common;
using Sage.Zenvato.BusinessLogic.Pendo;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using System.IO;
using Sage.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.Licensing;
using Sage.Collaboration.Common.WebContracts;
using Sage.Zenvato.BusinessLogic.CloudID;
using System.Windows.Forms;
using Sage.Zenvato.UI.Dashboard;
using Sage.Zenvato.UI.SageDriveSetup;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.UI.CloudOnboarding.SetupWizard;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.UI.SageDrive;
using Sage.Zenvato.UI.CloudID;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>
    /// The calling assembly is responsible for logging. CloudConnect only logs what was initiated in Sage.Collaboration
    /// </summary>
    public static class CloudConnect
    {
        /// <summary>
        /// Used to bring compatibility with existing user resources.
        /// </summary>
        private static readonly string CLOUD_ID_USER_FACING_NAME = "email address";

        // only use static private methods level the following:
        #region Private Static Methods

        /// <summary>
        /// passerby user save
        /// </summary>
        /// <param name="myUser"></param>
        private static void SaveUser(User myUser)
        {
            myUser.BeginWriteOperation();
            myUser.Save();
            myUser.EndWriteOperation();
        }

        /// <summary>
        /// prompt the current user to edit their email address
        /// </summary>
        /// <returns></returns>
        private static bool ShowEditCurrentUserEmailDialog()
        {
            User currentUser = User.GetFullCurrentUser();
            IWin32Window appWin = Form.ActiveForm ?? ApplicationSession.MainWindow;
            bool performSave = false;

            // Both views derive from ZenvatoDialog, so the cast on the second branch lets the
            // conditional expression have one type for the using block.
            using (ZenvatoDialog form = UserListView.FeatureRoles ? new UserRolesView(currentUser, canEditLogin: false, isAdding: false, canEditUsername: false, isEditDataOwnerEmail: true) : (ZenvatoDialog)new UserRightsView(currentUser, false, false, false, true))
            {
                // Accepting the dialog without changing anything returns false, so the caller
                // treats it the same as a cancel.
                performSave = form.ShowDialog(appWin) == DialogResult.OK && currentUser.IsModified;

                if (performSave)
                {
                    SaveUser(currentUser);
                }
            }

            // CompanyContext keeps a cached copy of the current user, so it is reloaded after the
            // save. With an empty Guid there is no stored record to reload from, so the reload is
            // skipped.
            if (performSave && (CompanyContext.Instance.CurrentUser.Guid != Guid.Empty))
            {
                CompanyContext.Instance.CurrentUser.Load(CompanyContext.Instance.CurrentUser.Guid);
            }

            return performSave;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Current registration phone number from the contact.ini file
        /// </summary>
        public static string RegistrationPhoneNumber => ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.Phone);

        /// <summary>
        /// Temp location for exported Cloud E-mail addresses
        /// </summary>
        private static readonly string TEMP_EMAIL_FULLPATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CloudIDEmailAddresses.txt");
        /// <summary>
        /// Set only while ConnectWithoutReopen runs. While it is true,
        /// CloseReopenCompanyToFinishOnboarding records its message instead of closing and
        /// reopening the company.
        /// </summary>
        private static bool DeferReopen { get; set; } = false;
        /// <summary>
        /// Holds the message that would have been posted after reopening. -1 means no reopen was
        /// requested during the deferred run.
        /// </summary>
        private static int MessageForReopen { get; set; } = -1;
        #endregion

        /// <summary>
        /// Removes the cloud ID user from the cloud collaboration
        /// </summary>
        /// <param name="username"></param>
        /// <param name="prevCloudId"></param>
        /// <param name="newCloudId"></param>
        /// <returns></returns>
        private static bool RemoveCloudIDUserFromCloudCollaboration(string username, string prevCloudId, string newCloudId)
        {
            // A user with no previous cloud ID has nothing to remove from collaboration, so this
            // counts as success.
            if (string.IsNullOrEmpty(prevCloudId))
            {
                return true;
            }

            // Warns only when the company is shared and the email is being cleared. Replacing it
            // with another address removes the old one without asking.
            if (Company.Instance.IsSageDriveInUse && string.IsNullOrEmpty(newCloudId))
            {
                if (MessageBox.Show(username + " will no longer have access to this company.  Are you sure you want to save?", "Sage 50", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return false;
                }
            }

            // Removal goes through even if the returned ReturnValue is not success. This method
            // reports only whether the user cancelled.
            RemoveCloudAccess(prevCloudId);

            return true;
        }

        /// <summary>
        /// Stop collaboration.
        /// </summary>
        private static bool StopCollaboration()
        {
            bool result = false;

            // Stopping is done from the paused state, so sharing is expected to be paused already
            // when this runs.
            result = CollaborationUtil.Instance.StopSharingFromPausedState();
            if (!result)
            {
                MessageBox.Show("Failed to stop collaboration", "Sage 50", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            NavMgr.Instance.RefreshSageDriveLabel();

            // The smart posting link is shown again only once the company is no longer shared.
            if (!Company.Instance.IsSageDriveInUse)
            {
                NavMgr.Instance.ShowSmartPostingLink(true);
            }

            return result;
        }

        /// <summary>
        /// Associates the cloud id with the current user
        /// </summary>
        /// <param name="cloudId"></param>
        /// <param name="cloudUserId"></param>
        /// <returns></returns>
        private static bool AddCloudIDAndSetCloudOwnerToCurrentUser(string cloudId, Guid cloudUserId)
        {
            // Both checks show their own message box, so a false result has already been explained
            // to the user.
            if (!ValidateEmailAddress(cloudId))
            {
                return false;
            }

            if (CheckForExistingCloudID(cloudId))
            {
                return false;
            }

            // Loads a new User instance from the database instead of editing the cached
            // CompanyContext.Instance.CurrentUser. The cached copy is refreshed after the save.
            User currentUser = new User();
            currentUser.Load(CompanyContext.Instance.CurrentUser.Guid);

            currentUser.Email = cloudId;
            currentUser.CloudUserId = cloudUserId;
            currentUser.IsCloudOwner = true;

            SaveUser(currentUser);

            // the persistence factory will cache CompanyContext.Instance.CurrentUser, so we need to reload it here
            //  i.e. previously the db would have Email = null and CloudId = Guid.Empty for the current user and you
            //  would need to logout to fix it otherwise the the old settings in the cached CompanyContext.Instance.CurrentUser would 
            //  result in a null email address.
            CompanyContext.Instance.CurrentUser.Load(currentUser.Guid);

            // Must run after the reload, because it reads UserID and Email from
            // CompanyContext.Instance.CurrentUser.
            UpdateLicenseFileForCurrentUser();

            return true;
        }


        /// <summary>
        /// Update or insert the user in the licenses.dat for the current user.  This will enable the QUATATRA connection.
        /// </summary>
        private static void UpdateLicenseFileForCurrentUser()
        {
            // The static fields of CInteropEnvironmentUserRecord are the input to InsertNewUser,
            // so they are filled before the call.
            User currentUser = CompanyContext.Instance.CurrentUser;
            CInteropEnvironmentUserRecord.m_strUserName = currentUser.UserID;
            CInteropEnvironmentUserRecord.m_bIsLicensed = true;
            CInteropEnvironmentUserRecord.m_bIsAdministrator = true;
            CInteropEnvironmentUserRecord.m_strEmail = currentUser.Email;

            // A nonzero result from the insert leads to updating the existing entry with the same
            // values, licensed and administrator, instead.
            if (CLicenseesDataInterface.InsertNewUser() != 0)
            {
                CLicenseesDataInterface.UpdateUser(
                    currentUser.UserID,
                    true,
                    true,
                    currentUser.Email
                );
            }
        }

        /// <summary>
        /// Wrapper for launching cloud onboarding wizard
        /// </summary>
        /// <param name="shouldConnectForMigration">Indicate if we want to link to cloud existing login or for migration new login</param>
        /// <param name="serviceType">>The internal name for the type of service. Blank/left out for generic. "BankFeed" for Bank Feeds ,"SageAccountLogin" for Sage Account Login  </param>
        /// <returns></returns>        
        private static bool CloudConnectHelper(bool shouldConnectForMigration = false, int serviceType = 0)
        {
            bool returnVal = false;
            bool hasUsers = Company.HasUsers;

            // are setting up company as the first user, need to make sure they are an admin before calling CreateAdminForCloudOnboarding (i.e. sync to Admins)
            if (hasUsers && (CompanyContext.Instance.CurrentUser.Guid == Guid.Empty))
            {
                IWin32Window appWin = Form.ActiveForm;
                MessageBox.Show(appWin ?? ApplicationSession.MainWindow, ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.RecentSetUpUsers"), ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return returnVal;
            }

            if (hasUsers)
            {
                //if user not admin do not setup cloud id
                if (!CompanyContext.Instance.CurrentUser.IsAdmin)
                {
                    IWin32Window appWin = Form.ActiveForm;
                    MessageBox.Show(appWin ?? ApplicationSession.MainWindow, ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.ConnectEmailAdministrator"), ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return returnVal;
                }

                if (!ValidateEmailForCloudId())
                {
                    return returnVal;
                }
            }

            // The wizard runs only if exclusive access is obtained. If it is not, the result stays
            // false and no message is shown.
            if (GeneralInterop.StartExclusiveAccess(true))
            {
                using (CloudOnboardingWizard wizForm = new CloudOnboardingWizard(shouldConnectForMigration, serviceType, false))
                {
                    wizForm.ShowDialog(ApplicationSession.MainWindow);
                    returnVal = (wizForm.DialogResult == DialogResult.OK);
                }
            }

            // Exclusive access is released whenever it is held at this point, whether the wizard
            // ran or not, so the company is never left locked after onboarding.
            if (GeneralInterop.IsCompanyInExclusiveAccess())
            {
                GeneralInterop.EndExclusiveAccess();
            }

            return returnVal;
        }

        /// <summary>
        /// Saves the admin created during onboarding and makes it the cached current user.
        /// </summary>
        private static void FinalizeAdminCreationForCloudOnboarding(User user)
        {
            SaveUser(user);
            CompanyContext.Instance.CurrentUser.Load(user.Guid);
        }

        /// <summary>
        /// Returns false instead of throwing when the current user's email fails validation. On
        /// success the email may be the one rewritten by ValidateEmail.
        /// </summary>
        private static bool TryValidateCurrentUserEmailForCloudId(out string validatedEmail)
        {
            try
            {
                User currentUser = User.GetFullCurrentUser();

                //This will work for all users because the backup company model handles consolidation and sets an email address.
                //Do not utilize this.CurrentUser since this is archived data, not the records in UserX.dat
                currentUser.ValidateEmail(true);

                //The email may have been modified during ValidateEmail(). Set the passed-in email to what is in the current user
                validatedEmail = currentUser.Email;
                return true;
            }
            catch (UserValidationException)
            {
                validatedEmail = null;

                return false;
            }
        }


        /// <summary>
        /// use this whenever the onboarding process ends
        /// </summary>
        /// <param name="showMessage"></param>
        /// <param name="postMessageAfterCompanyOpen"></param>
        /// <param name="postMessageLParam">the lParam of wParam/lParam combo may be used</param>
        public static void CloseReopenCompanyToFinishOnboarding(bool showMessage, int postMessageAfterCompanyOpen, int postMessageLParam = 0)
        {
            if (showMessage)
            {
                MessageBox.Show(ResourceManager.Instance.GetString("CloudOnboarding.CloseReopenCompany.FinishConnecting"), "Sage 50", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (DeferReopen)
            {
                MessageForReopen = postMessageAfterCompanyOpen;
                return;
            }

            ApplicationSession.CloseAndReopenCompany(postMessageAfterCompanyOpen, postMessageLParam);
        }

        /// <summary>
        /// Open wizard to setup your account with cloud services
        /// </summary>
        /// <param name="shouldConnectForMigration">Indicate if we want to link to cloud existing login or for migration new login</param>
        /// <param name="serviceType">The type of service to connect</param>
        public static bool Connect(bool shouldConnectForMigration = false, int serviceType = 0)
        {
            return CloudConnectHelper(shouldConnectForMigration, serviceType);
        }

        /// <summary>
        /// Open wizard to setup your account with cloud services
        /// </summary>
        /// <returns>you need to then call CloseReopenCompanyToFinishOnboarding(...) with the retuned "Message to repost"</returns>
        public static int ConnectWithoutReopen()
        {
            // Makes any reopen requested during the wizard record its message instead of
            // reopening. The caller then calls CloseReopenCompanyToFinishOnboarding with the
            // returned value, where -1 means none was requested.
            DeferReopen = true;
            MessageForReopen = -1;
            CloudConnectHelper();
            DeferReopen = false;
            return MessageForReopen;
        }

        /// <summary>
        /// Prompt the user to set setup or stop zenvato collaboration
        /// </summary>
        /// <param name="parent">parent form to display wizard over</param>
        public static bool SetCompanyShareStatus(IWin32Window parent, bool enableCollaboration)
        {
            //Do not process sharing functionality if the user does not have a valid subscription and 
            //company does not use SageDrive
            if (!SageDriveService.HasCurrentPlan())
            {
                return true;
            }

            bool result = true;
            if (enableCollaboration && !Company.Instance.IsSageDriveInUse)
            {
                // Records whether the company was held exclusively before setup, so that access
                // can be taken back after setup releases it.
                bool wasLocalCompany = GeneralInterop.IsCompanyInExclusiveAccess();

                using (StartCollaborationProgress progress = new StartCollaborationProgress())
                {
                    result = progress.ShowDialog(parent) == DialogResult.OK;

                    // FinishCollaborationSetup runs before exclusive access is released and
                    // PostCollaborationSetup runs after it. Both receive the progress result, even
                    // if it failed.
                    SetupSageDriveController.FinishCollaborationSetup(parent, result);

                    if (GeneralInterop.IsCompanyInExclusiveAccess())
                    {
                        GeneralInterop.EndExclusiveAccess();
                    }

                    SetupSageDriveController.PostCollaborationSetup(result);

                    if (wasLocalCompany)
                    {
                        // unmanaged via UI thread, user interaction probably expected
                        GeneralInterop.StartExclusiveAccess(false);
                    }
                }
            }
            else if (!enableCollaboration && Company.Instance.IsSageDriveInUse)
            {
                if (DialogResult.No == MessageBox.Show("Remote users will not have access to the latest changes if you stop collaboration. Are you sure you want to stop collaboration?", "Stop Sharing", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    return false;
                }
                result = StopCollaboration();
            }
            return result;
        }

        /// <summary>
        /// Wrapper for chosen cloud id checks
        /// </summary>
        /// <param name="username"></param>
        /// <param name="cloudId"></param>
        /// <returns></returns>
        public static bool ValidateChosenCloudId(string username, string cloudId)
        {
            // An empty cloud ID passes. This allows clearing a user's email.
            if (!string.IsNullOrEmpty(cloudId))
            {
                if (!ValidateEmailAddress(cloudId))
                {
                    return false;
                }

                // The username is passed as the user to ignore, so a user's own current address is
                // not reported as a duplicate.
                if (CheckForExistingCloudID(cloudId, username))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Changes the cloud ID of a user and saves the user if it changes and the user's new cloud ID changes successfully.
        /// </summary>
        /// <returns>
        /// True if the user switched successfully or the new cloud ID did not change
        /// </returns>
        public static bool UpdateCloudIDAndSave(User user, string newCloudId)
        {
            if (UpdateCloudIDUserCloudCollaboration(user.Name, user.Email, newCloudId))
            {
                User memberUser = new User();
                memberUser.Load(user.Guid);

                memberUser.Email = newCloudId;

                SaveUser(memberUser);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Changes the cloud ID of a user and updates cloud collaboration with the changes
        /// </summary>
        public static bool UpdateCloudIDUserCloudCollaboration(string username, string prevCloudId, string newCloudId)
        {
            bool removedSuccessfully = true;

            // The comparison ignores case, so a change only in letter case is treated as no
            // change. Nothing is saved to collaboration and no prompt is shown.
            if (string.Compare(prevCloudId, newCloudId, true) == 0)
            {
                // nothing should change since email is still the same
                return true;
            }

            if (!ValidateChosenCloudId(username, newCloudId))
            {
                return false;
            }

            removedSuccessfully = RemoveCloudIDUserFromCloudCollaboration(username, prevCloudId, newCloudId);

            // couldn't remove the user as a part of the cloud collaboration
            if (!removedSuccessfully)
            {
                return false;
            }

            return removedSuccessfully;
        }


        /// <summary>
        /// Resends a welcome back link
        /// </summary>
        public static void ResendInvitation(string cloudID)
        {
            if (ValidateEmailAddress(cloudID))
            {
                using (EmailConfirmationMessage resend = new EmailConfirmationMessage())
                {
                    resend.ShowDialog();
                }
            }
        }

        /// <summary>
        /// checks if the email address will get through on SageID, shows a messagebox on failed validation
        /// </summary>
        /// <param name="cloudID"></param>
        /// <returns></returns>
        public static bool ValidateEmailAddress(string cloudID)
        {
            bool valid = new EmailAddressAttribute().IsValid(cloudID) && User.IsValidSageIDEmail(cloudID);
            if (!valid)
            {
                MessageBox.Show("The " + CLOUD_ID_USER_FACING_NAME + " provided is not a valid email address.");
            }

            return valid;
        }

        /// <summary>
        /// checks if a CloudID already exists ignoring a particular user id
        /// shows a messagebox on failed validation
        /// </summary>
        /// <param name="cloudID">the cloudID to search for</param>
        /// <returns>true if they do exist</returns>
        public static bool CheckForExistingCloudID(string cloudID, string userId)
        {
            // Looks for users whose Email equals the given value, excluding the user whose
            // login name (UserID) matches userId. If any exist, the first one's name is shown.
            UserList users = new UserList();

            PropertyFilterGroup filterGroup = new PropertyFilterGroup();
            filterGroup.Combination = PropertyFilterGroup.CombinationOperator.And;

            filterGroup.Operands.Add(new EqualFilter(UserProperty.Email, cloudID));
            filterGroup.Operands.Add(new NotEqualFilter(UserProperty.UserID, userId));
            users.Load(filterGroup);

            if (users.Count > 0)
            {
                MessageBox.Show("This " + CLOUD_ID_USER_FACING_NAME + " is already in use for user " + users[0].Name + ".",
                    "Sage 50",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return true;
            }

            return false;
        }


        /// <summary>
        /// checks if a CloudID already exists
        /// shows a messagebox on failed validation
        /// </summary>
        /// <param name="cloudID">the cloudID to search for</param>
        /// <returns>true if they do exist</returns>
        public static bool CheckForExistingCloudID(string CloudID)
        {
            // Passes UserID, which the overload compares against the login name.
            return CheckForExistingCloudID(CloudID, CompanyContext.Instance.CurrentUser.UserID);
        }

        #region Table Utility Related Methods

        /// <summary>
        /// show a messagebox stating Setup of Sage Account is Required
        /// </summary>
        public static void ShowRequiresSubscriptionMessage()
        {
            MessageBox.Show(string.Format("You cannot share this company. You need an active subscription plan with Remote Data Access. Call us at {0} to sign up or renew your existing plan.", RegistrationPhoneNumber));
        }

        /// <summary>
        /// Shows a message box stating what the cloud id for the link in the right field below email is for
        /// </summary>
        public static void ShowUserRightsLinkMessage()
        {
            MessageBox.Show("If the user has remote access to a shared company, enter an email address.");
        }

        public static void ShowCannotEditEmailWarning()
        {
            IWin32Window appWin = Form.ActiveForm ?? ApplicationSession.MainWindow;

            using (ZenvatoMessageBoxWithLink plMsgBox = new ZenvatoMessageBoxWithLink())
            {
                string message = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.CannotEditEmailText.Message1") + "\n\n" +
                    ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.CannotEditEmailText.Message2") + "\n\n";
                string linkText = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.LearnHowToChangeEmail");
                string linkUrl = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.LearnHowToChangeEmailURL");

                plMsgBox.Show(appWin, ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.CannotEditEmailTitle"), message, linkText, Environment.NewLine, linkUrl, MessageBoxIcon.Exclamation, MessageBoxButtons.OK, 0L, false);
            }
        }

        public static void ShowCannotChangeDataOwnerEmailWarning(IWin32Window owner)
        {
            IWin32Window appWin = owner ?? Form.ActiveForm ?? ApplicationSession.MainWindow;

            using (ZenvatoMessageBoxWithLink plMsgBox = new ZenvatoMessageBoxWithLink())
            {
                string message = ResourceManager.Instance.GetString("CloudOnboarding.CloudOwner.CannotChange");
                string linkText = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.LearnHowToChangeDataOwnerEmail");
                string linkUrl = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.LearnHowToChangeDataOwnerEmailURL");

                plMsgBox.Show(appWin, ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), message, linkText, Environment.NewLine, linkUrl, MessageBoxIcon.Exclamation, MessageBoxButtons.OK, 0L, false);
            }
        }

        /// <summary>
        /// If the remote database doesnt have an admin, the current user becomes an admin
        /// and is shown the user rights window, upon ok the admin user is saved using
        /// a direct database write and the picked cloud id is returned
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static User CreateAdminForCloudOnboarding(IWin32Window parent)
        {
            // The new user gets a new Guid and is marked as cloud owner while the first user view
            // is open. The flag is cleared on OK because AddCloudIDAndSetCloudOwnerToCurrentUser
            // sets it later on the current user.
            User user = new User();
            user.Guid = Guid.NewGuid();
            user.IsCloudOwner = true;

            using (FirstUserRightsView view = new FirstUserRightsView(user))
            {
                if (Company.Instance.IsSageDriveInUse)
                {
                    PendoTracking.Interact("MigrationCloudOnboardingFirstUserRightView");
                }
                else
                {
                    PendoTracking.Interact("CloudOnboardingFirstUserRightsView");
                }
                if (view.ShowDialog(parent) == DialogResult.OK)
                {
                    // The typed password becomes the login credential for this user before the
                    // user is saved. Saving happens later in FinishCloudOnboardingUserCreation.
                    CLicenseesDataInterface.SetCurrentUserLoginCredentials(user.Name, view.TypedPassword);

                    user.IsCloudOwner = false;

                    return user;
                }
            }

            return null;
        }

        /// <summary>
        /// Saves the created admin user, if any, and associates the cloud ID with the current user as the cloud owner
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="createdAdminUser"></param>
        /// <param name="cloudIdUsed"></param>
        /// <param name="cloudUserId"></param>
        public static void FinishCloudOnboardingUserCreation(IWin32Window parent, User createdAdminUser, string cloudIdUsed, Guid cloudUserId)
        {
            if (createdAdminUser != null)
            {
                FinalizeAdminCreationForCloudOnboarding(createdAdminUser);
            }

            // The result is ignored. Validation failures have already been shown to the user by
            // message box.
            AddCloudIDAndSetCloudOwnerToCurrentUser(cloudIdUsed, cloudUserId);
        }

        /// <summary>
        /// Displays a warning that the user will stop being connected
        /// </summary>
        /// <returns>true if the user confirms cancelling</returns>
        public static bool ShowCancelOnboardingWarning()
        {
            DialogResult result = MessageBox.Show("Are you sure you want to cancel?", "Sage 50", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            return (DialogResult.Yes == result);
        }

        /// <summary>
        /// Gets the localized list of cloud services the current user has potentially used
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCurrentUserFacingCloudServiceNames()
        {
            List<string> plCloudServices = new List<string>();

            if (Company.Instance.IsSageDriveInUse)
            {
                plCloudServices.Add(ResourceManager.Instance.GetString("CloudOnboarding.Service.SageDrive"));
            }

            if (new BankAcntIDMapList().Count > 0)
            {
                plCloudServices.Add(ResourceManager.Instance.GetString("CloudOnboarding.Service.BankFeeds"));
            }

            PaymentModel plModel = new PaymentModel();
            PaymentProvider plProvider = plModel.GetPaymentProvider();
            if (plProvider == PaymentProvider.StripeSFAC)
            {
                plCloudServices.Add(ResourceManager.Instance.GetString("CloudOnboarding.Service.InvoicePayments"));
            }

            return plCloudServices;
        }

        /// <summary>
        /// Prompts the user to login to sage id
        /// </summary>
        /// <returns>true if the cloud id is registered</returns>
        public static bool AuthorizeCloudIdAndPauseIfActive(IWin32Window parent, string loginHintEmail = null)
        {
            bool result = false;

            // Checks IsSageDriveShared, not InUse, so active sharing is paused before sign-in. A
            // failed pause stops the method before any login prompt.
            if (Company.Instance.IsSageDriveShared)     // changed from IsSageDriveInUse because we want to stop sharing and then authenticate.
            {
                result = CollaborationUtil.Instance.PauseSharing();
                if (!result)
                {
                    return false;
                }
            }

            // Keeps prompting until the login both registers and, for a shared company, has access
            // to this dataset. Cancelling the prompt leaves the loop with false.
            do
            {
                result = PromptAndRegisterCloudID(loginHintEmail);

                if (!result)
                {
                    // The cloud ID is considered "in use" if SageDrive is enabled, so validate that the selected
                    //  user has a license under the manager account before we exit and force the user to re-login.
                    break;
                }

                if (Company.Instance.IsSageDriveInUse && !CollaborationUtil.Instance.DoesCurrentCloudIdHaveAccessToCurrentDataset())
                {
                    result = false;

                    using (SageIdNotAssociatedWithTheCompany plScreen = new SageIdNotAssociatedWithTheCompany())
                    {
                        plScreen.ShowDialog(parent);
                    }
                }
            }
            while (result == false);

            return result;
        }

        /// <summary>
        /// Select list of users who don't have a cloud id
        /// </summary>
        /// <returns></returns>
        public static List<User> GetUsersWithoutCloudIds()
        {
            List<User> usersWithoutClouds = new List<User>();

            UserList users = new UserList();
            users.LoadAll();

            foreach (User u in users)
            {
                // Leaves out records without a login name, the current user and non-interactive
                // users.
                if (!string.IsNullOrEmpty(u.UserID) && string.IsNullOrEmpty(u.Email) && u != CompanyContext.Instance.CurrentUser && !u.IsNonInteractiveUser)
                {
                    usersWithoutClouds.Add(u);
                }
            }

            return usersWithoutClouds;
        }

        /// <summary>
        /// Gets all users with a cloud id
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCloudIdsAuthorizedForCompanyCollaborationAccess(bool excludeCurrentCloudId)
        {
            List<string> cloudIdsInCollaboration = CollaborationUtil.Instance.GetUsers()
                                                                             .Where(x => x.HasCollaborationAccess)
                                                                             .Select(y => y.Email)
                                                                             .ToList();

            if (excludeCurrentCloudId)
            {
                // The comparison ignores case, matching how emails are compared elsewhere in this
                // class.
                cloudIdsInCollaboration.RemoveAll(x => x.Equals(CollaborationUtil.Instance.LastUserLogin, StringComparison.OrdinalIgnoreCase));
            }

            return cloudIdsInCollaboration;
        }

        /// <summary>
        /// Show message that all cloud ids need to be assigned before this task can continue
        /// </summary>
        public static void ShowAllCloudIdsNeedToBeAssigned()
        {
            MessageBox.Show("You must match all users to a Sage 50 user profile or select Match email later before you can continue.", "Sage 50", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// This will call CollaborationUtil.Instance.RemoveUser(), but also contains important logic that should always run
        /// when removing a cloud ID from company dataset.
        /// </summary>
        /// <param name="cloudId"></param>
        /// <returns></returns>
        public static ReturnValue RemoveCloudAccess(string cloudId)
        {
            return CollaborationUtil.Instance.RemoveUser(cloudId);
        }

        /// <summary>
        /// Show message stating that you can only map to a user once.
        /// </summary>
        public static void ShowYouCanOnlyMapToAUserOnce()
        {
            MessageBox.Show("You must match all users to a Sage 50 user profile or select Match email later before you can continue.", "Sage 50", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void ShowNoAccessToConnectedServicesMessage()
        {
            IWin32Window appWin = Form.ActiveForm ?? ApplicationSession.MainWindow;

            ZenvatoMessageBox.Show(appWin, 0, ResourceManager.Instance.GetString("SageAccountLogin.CannotAccessConnectedServices.Message"), ResourceManager.Instance.GetString("SageAccountLogin.CannotAccessConnectedServices.Caption"), MessageBoxExButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Determines if the connected bridge is reachable to perform operations for a Bank Feeds, Sage Account Login, or SageDrive.  
        /// If not, the user is prompted to connect/login to Sage Business Cloud if the company is not connected
        /// or a message box will refer the user to sign-in to Sage Business Cloud.
        /// </summary>
        /// <param name="serviceType">>The internal name for the type of service. Blank/left out for generic. "BankFeed" for Bank Feeds ,"SageAccountLogin" for Sage Account Login  </param>
        /// <returns></returns>
        public static bool IsCloudOnboardedAndOnline(int serviceType = 0)
        {
            bool isOnboarded = true;

            if (!Company.Instance.IsCloudOnboarded)
            {
                if(serviceType == 1)
                {
                    LaunchUnmanagedWindow.LaunchOnboardingWizard(serviceType);
                }
                else
                {
                    Connect(false, serviceType);
                }
                isOnboarded = false;
            }
            else if (!CloudServiceModel.HasAccessToConnectedServices(null))
            {
                ShowNoAccessToConnectedServicesMessage();
                isOnboarded = false;
            }

            return isOnboarded;
        }

        /// <summary>
        /// Create a new user for the purpose of an ACP to DataX conversion.
        /// </summary>
        public static void CreateNewUserForMigration(IWin32Window parent, string cloudId)
        {
            User newUser = new User();

            newUser.GenerateUniqueUserGuid();
            newUser.IsActive = true;
            newUser.Email = cloudId;

            ZenvatoDialog userView = null;
            if (UserListView.FeatureRoles)
            {
                userView = new UserRolesView(
                    newUser,
                    canEditLogin: false,
                    isAdding: true,
                    canEditUsername: true,
                    isEditDataOwnerEmail: false
                );
            }
            else
            {
                userView = new UserRightsView(
                    newUser,
                    false,
                    true,
                    true,
                    false
                );
            }

            if (DialogResult.OK == userView.ShowDialog(parent))
            {
                SaveUser(newUser);
            }

            userView.Dispose();
        }

        /// <summary>
        /// Waits before continuing with the environment services (connector bridge).
        /// </summary>
        /// <returns>Always true.</returns>
        public static bool ContactConnectorBridge()
        {
            // Blocks the calling thread for 5 seconds. When called on the UI thread, the window
            // stops responding for that time.
            System.Threading.Thread.Sleep(5000);

            return true;
        }
        public static void ResumeSharing()
        {
            // if company status is paused, resume it.
            if (Company.Instance.IsSageDrivePaused)
            {
                using (ResumeRebaseUploadProgress progress = new ResumeRebaseUploadProgress(false))
                {
                    progress.ShowDialog();
                }
            }
        }

        public static bool PromptAndRegisterCloudID(string loginHintEmail = null)
        {
            // Clears any earlier SageID session so that the prompt shows a fresh login, pre-filled
            // with loginHintEmail when given.
            Helpers.ResetSageIDLogin();
            return CollaborationUtil.Instance.IsUserLoggedIn(true, loginHintEmail) && CollaborationUtil.Instance.RegisterCloudID();
        }

        public static ReturnValue LoginAndSetupForSageDrive()
        {
            ReturnValue plReturnValue = ReturnValue.Success;

            Helpers.Initialize();

            bool isNewLoginRequired = CloudIdAuthClient.Instance.IsLogInRequired();

            if (!isNewLoginRequired)
            {
                // check to see if this is the first login to CloudID.  If so, the config has been copied from
                //  Entria and we need to reset the collaboration login prior to registering the cloud ID.
                if (CloudIdAuthClient.Instance.AuthModel.IsInitialToken)
                {
                    isNewLoginRequired = true;
                }
                else if (!CollaborationUtil.Instance.PerformLinkToCloudID())
                {
                    // note if the plReturnValue != nothing the control console based application code spews "ClientLogin failed for user ...., with error: "
                    // That error log is coming from the control/site backend
                    Helpers.ResetSageIDLogin();

                    isNewLoginRequired = true;
                }
            }

            bool plSucceeded = CollaborationUtil.Instance.IsUserLoggedIn(true);

            if (plSucceeded && isNewLoginRequired)
            {
                plSucceeded = CollaborationUtil.Instance.RegisterCloudID();
            }

            if (plSucceeded)
            {
                if (CollaborationUtil.Instance.DoesCurrentCloudIdHaveAccessToCurrentDataset())
                {
                    // Provisioning on the connected bridge happens only after the cloud company
                    // properties were set up successfully.
                    plReturnValue = CollaborationUtil.Instance.SetupCloudCompanyProperties(false, true);
                    if (plReturnValue == ReturnValue.Success)
                    {
                        ConnectedBridgeService.Instance.ProvisionCurrentUser();
                    }
                }
                else
                {
                    plReturnValue = ReturnValue.ReturnValue_UserNotPartOfCollaboration;
                }
            }
            else
            {
                plReturnValue = ReturnValue.UnAuthorized;
            }

            return plReturnValue;
        }

        public static bool IsAuthorizedUserLoggedInForCompany(string loginHintEmail = null)
        {
            int loginAttemptCount = 0;
            bool hasValidLogin;
            bool cloudHasAccess;

            // Allows up to 4 logins. The first 3 unauthorized attempts ask whether to retry and
            // reset the login. The 4th shows a final message and ends the loop.
            do
            {
                loginAttemptCount++;
                hasValidLogin = CollaborationUtil.Instance.IsUserLoggedIn(true, loginHintEmail);
                cloudHasAccess = hasValidLogin && CollaborationUtil.Instance.DoesCurrentCloudIdHaveAccessToCurrentDataset();

                if (hasValidLogin && !cloudHasAccess)
                {
                    if (loginAttemptCount == 4)
                    {
                        MessageBox.Show(string.Format(ResourceManager.Instance.GetString("CloudOnboarding.Login.UnauthorizedMessage", false), CloudIDAuthModel.LastUserLogin), "Sage 50", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        if (MessageBox.Show(string.Format(ResourceManager.Instance.GetString("CloudOnboarding.Login.RetryMessage", false), CloudIDAuthModel.LastUserLogin), "Sage 50", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            break;
                        }

                        Helpers.ResetSageIDLogin();
                    }
                }
            }
            while (hasValidLogin && !cloudHasAccess && loginAttemptCount < 4);

            return (hasValidLogin && cloudHasAccess);
        }

        public static bool AuthorizeCloudIdForService(string service, bool adminTask = false, string forceEmail = null)
        {
            string email = forceEmail;

            if (string.IsNullOrWhiteSpace(email))
            {
                if (adminTask)
                {
                    email = CloudServiceModel.GetRequiredEmailForAdminTask(service);
                }
                else
                {
                    // When no email is forced and the task is not an admin task, the hint is empty
                    // and the login is not reset.
                    email = string.Empty;
                }
            }

            // Intentionally not using case-sensitive comparison so that if they differ,
            // CloudIdAuthClient.LogIn won't do the incorrect caching optimization and
            // will get an updated CloudID token.
            if (!string.IsNullOrWhiteSpace(email) && !string.Equals(
                email,
                CollaborationUtil.Instance.LastUserLogin,
                StringComparison.OrdinalIgnoreCase
            ))
            {
                Helpers.ResetSageIDLogin();
            }

            // The wait cursor is shown while IsUserLoggedIn blocks.
            bool result = UIHelper.CallWithWaitCursor(() =>
                CollaborationUtil.Instance.IsUserLoggedIn(true, email)
            );

            if (result && Company.Instance.IsSageDriveInUse && !IsAuthorizedUserLoggedInForCompany(email))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Validates silently first. On failure it explains the problem, opens the email editor and
        /// validates once more. Cancelling the editor, or saving no change, returns false.
        /// </summary>
        public static bool ValidateEmailForCloudId(out string emailAddress)
        {
            emailAddress = null;

            if (TryValidateCurrentUserEmailForCloudId(out emailAddress))
            {
                return true;
            }

            // ActiveForm falls back to MainWindow here, so the second fallback inside the call
            // never comes into play.
            IWin32Window appWin = Form.ActiveForm ?? ApplicationSession.MainWindow;
            MessageBox.Show(appWin ?? ApplicationSession.MainWindow, ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.EnsureValidEmailBeforeConnecting"), ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

            if (!ShowEditCurrentUserEmailDialog())
            {
                return false;
            }

            if (TryValidateCurrentUserEmailForCloudId(out emailAddress))
            {
                return true;
            }

            return false;
        }

        public static bool ValidateEmailForCloudId()
        {
            return ValidateEmailForCloudId(out _);
        }

        #endregion
    }
}
