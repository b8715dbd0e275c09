using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.UI.Users;
using Sage.Zenvato.UI.Users.Forms;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>
    ///     A controller that can be used to setup SAL users.
    /// </summary>
    public class SetupSageAccountsController
    {
        public static readonly string COLUMN_HEADER_USER_NAME = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.UserNameColumn");
        public static readonly string COLUMN_HEADER_USER_ACCESS = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.AccessColumn");
        public static readonly string COLUMN_HEADER_USER_ROLES = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.RolesColumn");
        public static readonly string COLUMN_HEADER_USER_EMAIL = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.EmailColumn");
        public static readonly string COLUMN_HEADER_HAS_SAGE_ACCOUNT = "COLUMN_HEADER_HAS_SAGE_ACCOUNT";
        public static readonly string COLUMN_HEADER_ACCOUNT_STATUS = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.AccountStatusColumn");
        public static readonly string COLUMN_HEADER_ACTION = ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.ActionColumn");
        public static readonly string COLUMN_HEADER_CHECKBOX = "Checkbox";
        public static readonly string COLUMN_HEADER_USER_VERSION = "COLUMN_HEADER_USER_VERSION";
        public static readonly Color USERS_GRID_HEADER_COLOR = Color.FromArgb(51, 92, 109);
        public static readonly Color COLOR_WHITE = Color.White;
        public static readonly Color ALTERNATING_ROW_COLOR = Color.FromArgb(245, 245, 245);
        public static readonly Color STATUS_READY_COLOR = Color.FromArgb(27, 94, 32);
        public static readonly Color STATUS_INVITED_COLOR = Color.FromArgb(33, 150, 243);

        /// <summary>
        /// Every status value shown to the user must have an entry here; GetSageAccountStatusText
        /// falls back to the NoSageID entry, which is empty text.
        /// </summary>
        private static readonly Dictionary<User.SageAccountStatusType, string> STATUS_TEXT_BY_TYPE =
            new Dictionary<User.SageAccountStatusType, string>
            {
                { User.SageAccountStatusType.NoSageID, string.Empty },
                { User.SageAccountStatusType.Invited, ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.Invited") },
                { User.SageAccountStatusType.SageIDReady, ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.Ready") },
                { User.SageAccountStatusType.CloudOwner, ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.CloudOwner") }
            };

        private DataTable m_displayData;

        private BindingSource m_bindingSourceUsersWithSageId;

        private BindingSource m_bindingSourceUsersWithoutSageId;

        public SetupSageAccountsController()
        {
            var cloudOnboardingSystemPreferences = new CloudOnboardingSystemPreferences();
            IsUseSageAccountLoginActivated = cloudOnboardingSystemPreferences.UseSageAccountLogin;
        }

        public bool IsUseSageAccountLoginActivated { get;  set; }


        /// <summary>
        ///     Get the status of the user account
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public User.SageAccountStatusType GetSageAccountStatus(User user)
        {
            if (user == null)
            {
                return User.SageAccountStatusType.NoSageID;
            }

            var businessInvitationInfo = new SALBusinessUserInvitationInfo(user);

            // Order matters: a cloud owner wins over any invitation, and a user with a live
            // invitation token shows as Invited even when Accepted is also set.
            User.SageAccountStatusType status = User.SageAccountStatusType.NoSageID;
            if (businessInvitationInfo.IsCloudOwner)
            {
                status = User.SageAccountStatusType.CloudOwner;
            }
            else if (SageAccountInvitationSent(businessInvitationInfo))
            {
                status = User.SageAccountStatusType.Invited;
            }
            else if (businessInvitationInfo.Accepted)
            {
                status = User.SageAccountStatusType.SageIDReady;
            }

            return status;
        }

        /// <summary>
        ///     Checks if the Sage ID belongs to a User that has a Sage Account
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool IsSageIdInvitedOrAccepted(User user)
        {
            // A row belongs in the second grid when the user already has an account or has an
            // outstanding invitation; this value drives the HAS_SAGE_ACCOUNT filter of both
            // binding sources.
            return user.HasSageAccount() || SageAccountInvitationSent(new SALBusinessUserInvitationInfo(user));
        }

        /// <summary>
        ///     Gets the text to set to a specific SAL account status
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static string GetSageAccountStatusText(User.SageAccountStatusType status)
        {
            if (STATUS_TEXT_BY_TYPE.TryGetValue(status, out var text))
            {
                return text;
            }

            return STATUS_TEXT_BY_TYPE[User.SageAccountStatusType.NoSageID];
        }


        /// <summary>
        ///     Verifies if the user is eligible for Sage Account login
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool IsVisibleUserInGrid(User user)
        {
            return user.IsEligibleForSageAccountLogin();
        }

        /// <summary>
        ///     Creates the binding sources for users with and without a Sage ID
        /// </summary>
        /// <param name="usersWithoutSageId"></param>
        /// <param name="usersWithSageId"></param>
        public void CreateDataSources(out BindingSource usersWithoutSageId, out BindingSource usersWithSageId)
        {
            // Both binding sources are created once and reused, and both sit on their own DataView
            // over the same shared table, so a row moves between the two grids when its
            // HAS_SAGE_ACCOUNT value changes.
            if (m_bindingSourceUsersWithSageId == null)
            {
                m_bindingSourceUsersWithSageId = new BindingSource();
                usersWithSageId = m_bindingSourceUsersWithSageId;
                usersWithSageId.DataSource = new DataView(GetDataTable());
                // The filter text names the column, so COLUMN_HEADER_HAS_SAGE_ACCOUNT must stay a
                // plain identifier and not a translated header.
                usersWithSageId.Filter = COLUMN_HEADER_HAS_SAGE_ACCOUNT + " = true";
                // Sorting uses the user name column, whose name is the localized header text from
                // the resource file.
                usersWithSageId.Sort = COLUMN_HEADER_USER_NAME + " ASC";
            }
            else
            {
                usersWithSageId = m_bindingSourceUsersWithSageId;
            }

            if (m_bindingSourceUsersWithoutSageId == null)
            {
                m_bindingSourceUsersWithoutSageId = new BindingSource();
                usersWithoutSageId = m_bindingSourceUsersWithoutSageId;
                usersWithoutSageId.DataSource = new DataView(GetDataTable());
                usersWithoutSageId.Filter = COLUMN_HEADER_HAS_SAGE_ACCOUNT + " = false";
                usersWithoutSageId.Sort = COLUMN_HEADER_USER_NAME + " ASC";
            }
            else
            {
                usersWithoutSageId = m_bindingSourceUsersWithoutSageId;
            }
        }

        /// <summary>
        ///     Refreshes the data in the grid
        /// </summary>
        /// <param name="parentForm"></param>
        public void RefreshData(Form parentForm)
        {
            var userList = new UserList();
            var filter = new PropertyFilterGroup { Combination = PropertyFilterGroup.CombinationOperator.And };
            filter.Operands.Add(new EqualFilter(PropertyEnums.UserProperty.FeatureRole, true));
            userList.Load(filter);
            // Despite the name, this list holds users that already have an invitation token, i.e.
            // users whose invitation status has to be fetched before the grid is rebuilt.
            var unInvitedUsers = new List<IUserBusinessInvitationInfo>();
            foreach (User user in userList)
            {
                var userInviteInfo = new SALBusinessUserInvitationInfo(user);
                if (userInviteInfo.Token != Guid.Empty)
                {
                    //need fetch invitation status
                    unInvitedUsers.Add(userInviteInfo);
                }
            }

            // Status is fetched before the rows are filled, and the list is refreshed afterwards,
            // so the rows show the status returned by this fetch.
            ProvisionSALUserOperation.UpdateUsers(parentForm, null, null, null, unInvitedUsers, null);
            userList.Refresh();

            // Refresh data
            DataTable dt = GetDataTable();
            // Binding is suspended across the whole reload so the two filtered views do not redraw
            // once per changed row; each Suspend must be paired with the Resume at the end.
            m_bindingSourceUsersWithoutSageId?.SuspendBinding();
            m_bindingSourceUsersWithSageId?.SuspendBinding();
            dt.BeginLoadData();
            // An empty table means no load has happened yet, so every visible user is added
            // without looking for an existing row.
            bool firstRun = dt.Rows.Count == 0;
            foreach (User user in userList)
            {
                if (IsVisibleUserInGrid(user))
                {
                    if (firstRun)
                    {
                        PopulateDataTable(user, dt);
                    }
                    else
                    {
                        // Rows are matched to users by name only, so a user whose name changed
                        // since the last load finds no row here and gets a new one, while the old
                        // row is removed below.
                        DataRow dr = dt.Rows.Cast<DataRow>().FirstOrDefault(r => r[COLUMN_HEADER_USER_NAME].ToString() == user.Name);
                        PopulateDataTable(user, dt, dr);
                    }
                }
            }

            // ToList() takes a copy first so rows can be removed from the table while the sequence
            // is still being walked.
            foreach (DataRow dr in dt.Rows.Cast<DataRow>().ToList().Where(r => !User.DoesUserExist(r[COLUMN_HEADER_USER_NAME].ToString())))
            {
                dt.Rows.Remove(dr);
            }

            dt.EndLoadData();
            m_bindingSourceUsersWithoutSageId?.ResumeBinding();
            m_bindingSourceUsersWithSageId?.ResumeBinding();
        }

        /// <summary>
        /// The table is built once; the roles or access column is picked by
        /// UserListView.FeatureRoles at that moment, and PopulateDataTable writes to the same
        /// choice, so the flag must not change while the table exists.
        /// </summary>
        private DataTable GetDataTable()
        {
            if (m_displayData == null)
            {
                m_displayData = new DataTable();
                m_displayData.Columns.Add(COLUMN_HEADER_CHECKBOX, typeof(bool));
                m_displayData.Columns.Add(COLUMN_HEADER_USER_NAME, typeof(string));
                if (UserListView.FeatureRoles)
                {
                    m_displayData.Columns.Add(COLUMN_HEADER_USER_ROLES, typeof(string));
                }
                else
                {
                    m_displayData.Columns.Add(COLUMN_HEADER_USER_ACCESS, typeof(string));
                }

                m_displayData.Columns.Add(COLUMN_HEADER_USER_EMAIL, typeof(string));
                m_displayData.Columns.Add(COLUMN_HEADER_ACCOUNT_STATUS, typeof(string));
                m_displayData.Columns.Add(COLUMN_HEADER_HAS_SAGE_ACCOUNT, typeof(bool));
                // Revision number of the user when the row was last filled, used to see whether
                // name and email need copying again.
                m_displayData.Columns.Add(COLUMN_HEADER_USER_VERSION, typeof(uint));
            }

            return m_displayData;
        }

        /// <summary>
        /// With no row given, a new row is added and filled in full; with a row given, email and
        /// version are only copied when the stored revision differs from the user's.
        /// </summary>
        private void PopulateDataTable(User user, DataTable dt, DataRow dr = null)
        {
            if (dr == null)
            {
                // Add a new row
                dr = dt.NewRow();
                dt.Rows.Add(dr);

                // With account login on, the box starts checked only for users that are already
                // cloud users; otherwise every user starts checked.
                if (IsUseSageAccountLoginActivated)
                {
                    var businessInvitationInfo = new SALBusinessUserInvitationInfo(user);
                    dr[COLUMN_HEADER_CHECKBOX] = user.IsCloudUser;
                }
                else
                {
                    dr[COLUMN_HEADER_CHECKBOX] = true;
                }

                dr[COLUMN_HEADER_USER_NAME] = user.Name;
                dr[COLUMN_HEADER_USER_VERSION] = ((Sage.DALRONO.RALNONO.Framework.Common.IntRevision)user.Revision).RevisionNumber;
                dr[COLUMN_HEADER_USER_EMAIL] = user.Email;
            }
            else if ((uint)dr[COLUMN_HEADER_USER_VERSION] != ((Sage.DALRONO.RALNONO.Framework.Common.IntRevision)user.Revision).RevisionNumber)
            {
                // Either SAL status has changed or the user version has updated
                // Assume update name, role, or email
                dr[COLUMN_HEADER_USER_VERSION] = ((Sage.DALRONO.RALNONO.Framework.Common.IntRevision)user.Revision).RevisionNumber;
                dr[COLUMN_HEADER_USER_EMAIL] = user.Email;
            }

            // Always update roles in case of company or user preference changes
            if (UserListView.FeatureRoles)
            {
                dr[COLUMN_HEADER_USER_ROLES] = UserListView.GetUserRights(user);
            }
            else
            {
                dr[COLUMN_HEADER_USER_ACCESS] = UserListView.GetUserRights(user);
            }


            // Status and grid membership are recomputed on every pass because invitation state can
            // change without a new user revision.
            dr[COLUMN_HEADER_HAS_SAGE_ACCOUNT] = IsSageIdInvitedOrAccepted(user);
            dr[COLUMN_HEADER_ACCOUNT_STATUS] = GetSageAccountStatusText(GetSageAccountStatus(user));
        }

        public void ValidateRow(DataRow dr, string editingEmail = null)
        {
            var user = GetRowUser(dr);
            if (user != null)
            {
                // Use edit control if available, else use the already set user email
                if (editingEmail != null)
                {
                    user.Email = editingEmail;
                }

                // Email is only validated for cloud users or when an email was entered, so a blank
                // email on a user that is not a cloud user is allowed.
                if (user.IsCloudUser || !string.IsNullOrEmpty(user.Email))
                {
                    user.ValidateEmail(false);
                }
            }
        }

        /// <summary>
        /// Stops at the first cloud-user row whose email passes validation; rows that fail
        /// validation are skipped, and an empty list gives false.
        /// </summary>
        public bool AnyValidRowsToInvite(BindingSource usersWithoutSageId)
        {
            bool anyValidRows = false;
            foreach (DataRowView entry in usersWithoutSageId.List)
            {
                DataRow dr = entry.Row;
                var user = GetRowUser(dr);
                if (user != null && user.IsCloudUser)
                {
                    try
                    {
                        user.ValidateEmail(false);
                        anyValidRows = true;
                        break;
                    }
                    catch (UserEmailValidationException)
                    {

                    }
                }
            }

            return anyValidRows;
        }

        public void CheckAll(bool check)
        {
            // Reset/Check all should trigger even if the view is not sorted yet - use data table rows
            DataTable dt = GetDataTable();
            // Load mode is used so that setting every checkbox does not raise change handling per
            // row.
            dt.BeginLoadData();
            foreach (DataRow dr in dt.Rows)
            {
                dr[COLUMN_HEADER_CHECKBOX] = check;
            }

            dt.EndLoadData();
        }

        /// <summary>
        /// Builds a fresh User from the store and overlays the row's email and cloud flag; it
        /// returns null when the row has no name, and returns the unloaded User when the load
        /// fails.
        /// </summary>
        private User GetRowUser(DataRow dr)
        {
            User user = null;
            if (dr != null && !dr.IsNull(COLUMN_HEADER_USER_NAME))
            {
                user = new User();
                if (user.SafeLoadByUserID(dr[COLUMN_HEADER_USER_NAME].ToString()))
                {
                    // Update with provided email and check box
                    // Check box is a selection for Cloud User or an Account in grid two
                    user.Email = dr[COLUMN_HEADER_USER_EMAIL].ToString();
                    // A row in the second grid always counts as a cloud user, whatever the
                    // checkbox shows.
                    user.IsCloudUser = (bool)dr[COLUMN_HEADER_CHECKBOX] || (bool)dr[COLUMN_HEADER_HAS_SAGE_ACCOUNT];
                }
            }

            return user;
        }

        public void UpdateInvitedUser(Form parent, DataRow dr)
        {
            var user = GetRowUser(dr);
            if (user != null)
            {
                // The stored copy is loaded before saving so the email in the grid can be compared
                // with the one on record.
                var originalUser = new User();
                originalUser.Load(user.UserID);

                // always update user version if modified to prevent save version control from reverting email back
                user.Save();

                var businessInvitationInfo = new SALBusinessUserInvitationInfo(user);
                // Only an email change on a user with an outstanding invitation sends an update;
                // the email comparison ignores case.
                if (!String.Equals(user.Email, originalUser.Email, StringComparison.OrdinalIgnoreCase)
                    && SageAccountInvitationSent(businessInvitationInfo))
                {
                    // let version control track cloud update separately after save where it knows if it's safe to create invitation or in progress
                    ProvisionSALUserOperation.UpdateUsers(parent, null, null, null, null, new List<IUserBusinessInvitationInfo> { businessInvitationInfo });
                }
            }
        }

        /// <summary>
        ///     Verifies if a SAL invitation has been sent to the cloud user
        /// </summary>
        /// <param name="inviteInfo"></param>
        /// <returns></returns>
        public static bool SageAccountInvitationSent(SALBusinessUserInvitationInfo inviteInfo)
        {
            // A token counts as a sent invitation only for cloud users; any token on a user that
            // is not a cloud user is ignored.
            if (inviteInfo.IsCloudUser)
            {
                var emptyGUID = Guid.Empty;
                return (!emptyGUID.Equals(inviteInfo.Token));
            }

            return false;
        }

        /// <summary>
        ///     Invites the selected users to a Sage Account
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="users"></param>
        public void InviteUsers(Form parent, BindingSource users)
        {
            var invitedUsers = new List<IUserBusinessInvitationInfo>();
            // Only cloud-user rows whose email validates are saved and invited; rows that fail
            // validation are left out without a message.
            foreach (DataRowView entry in users.List)
            {
                DataRow dr = entry.Row;
                var user = GetRowUser(dr);
                if (user != null && user.IsCloudUser)
                {
                    try
                    {
                        user.ValidateEmail(false);
                        user.Save();
                        invitedUsers.Add(new SALBusinessUserInvitationInfo(user));
                    }
                    catch (UserEmailValidationException)
                    {
                    }
                }
            }

            // The position of the list in the UpdateUsers arguments selects the operation: invite
            // here, withdraw in UninviteUser, update or resend in the last slot.
            ProvisionSALUserOperation.UpdateUsers(parent, invitedUsers, null, null, null, null);

            RefreshData(parent);
        }

        /// <summary>
        ///     Uninvites one user from the Sage Account app
        /// </summary>
        /// <param name="parent">parent Form used to create progress bar</param>
        /// <param name="dr">User DataRow data</param>
        public void UninviteUser(Form parent, DataRow dr)
        {
            var user = GetRowUser(dr);
            if (user != null)
            {
                try
                {
                    var businessInvitationInfo = new SALBusinessUserInvitationInfo(user);
                    // Withdraw and resend apply only to a pending invitation, one that has a token
                    // and has not been accepted; otherwise nothing is sent and the grid is not
                    // refreshed.
                    if (!businessInvitationInfo.Accepted && businessInvitationInfo.Token != Guid.Empty)
                    {
                        ProvisionSALUserOperation.UpdateUsers(parent, null, new List<IUserBusinessInvitationInfo> { businessInvitationInfo }, null, null, null);
                        RefreshData(parent);
                    }
                }
                catch (UserEmailValidationException)
                {
                    // do not delete from SAL
                }
            }
        }


        /// <summary>
        ///     Re-invites a user in the app
        /// </summary>
        /// <param name="parent">parent Form used to create progress bar</param>
        /// <param name="dr">User DataRow data</param>
        public void ReinviteUser(Form parent, DataRow dr)
        {
            var user = GetRowUser(dr);
            if (user != null)
            {
                try
                {
                    var businessInvitationInfo = new SALBusinessUserInvitationInfo(user);
                    if (!businessInvitationInfo.Accepted && businessInvitationInfo.Token != Guid.Empty)
                    {
                        ProvisionSALUserOperation.UpdateUsers(parent, null, null, null, null, new List<IUserBusinessInvitationInfo> { businessInvitationInfo });
                        RefreshData(parent);
                    }
                }
                catch (UserEmailValidationException)
                {
                }
            }
        }

        /// <summary>
        ///     Verifies if a User's email can be edited
        /// </summary>
        /// <param name="dr">User DataRow data</param>
        /// <returns>bool verifing whether a user's email can be editted</returns>
        public bool CanEditUserEmail(DataRow dr)
        {
            var user = GetRowUser(dr);
            return user != null && user.CanEditEmail();
        }

        /// <summary>
        ///     Verify whether nor not the user is the data ownwer
        /// </summary>
        /// <param name="dr">User DataRow data</param>
        /// <returns>bool to verify whether or not the user is data owner.</returns>
        public bool IsRowAsDataOwner(DataRow dr)
        {
            var user = GetRowUser(dr);
            return user != null && user.IsCloudOwner;
        }

        /// <summary>
        ///     Get the SageAccount status of the user from the data row.
        /// </summary>
        /// <param name="dr">The user row to query.</param>
        /// <returns></returns>
        public User.SageAccountStatusType GetRowSageAccountStatus(DataRow dr)
        {
            return GetSageAccountStatus(GetRowUser(dr));
        }
    }
}
