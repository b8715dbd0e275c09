/*
 * Static helpers decide which e-mail address and which permission check apply to cloud
 * administration tasks. The role required for each service or area is read from
 * CloudServiceConfigFile. The code then maps that role to the current user, the cloud owner, or
 * the account owner recorded in the onboarding preferences. It also maps an app-config value to a
 * CloudID environment.
 */
using System;
using static Sage.Zenvato.BusinessLogic.CloudID.CloudIDAuthModel;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Licensing;


namespace Sage.Zenvato.BusinessLogic.CloudService
{
    public class CloudServiceModel
    {
        /// <summary>
        /// Roles returned by CloudServiceConfigFile.AdminRequiredRole, which drive both the e-mail
        /// lookups and the setup permission checks below.
        /// </summary>
        internal enum CloudRole
        {
            User,
            Admin,
            CloudOwner,
            AccountOwner
        }

        public static bool IsCloudEntitled()
        {
            return SageDriveService.HasCurrentPlan();
        }

        public static String GetRequiredEmailForAdminTask(String service)
        {
            String email = String.Empty;
            // When e-mail is not enforced for the service, the result stays an empty string
            // whatever role is configured.
            if (CloudServiceConfigFile.Instance.IsEmailEnforced(service))
            {
                switch (CloudServiceConfigFile.Instance.AdminRequiredRole(service))
                {
                    // Both User and Admin roles use the current user's own e-mail, reloaded by
                    // Guid so the full record is available.
                    case CloudRole.User:
                    case CloudRole.Admin:
                        User user = new User();
                        user.Load(CompanyContext.Instance.CurrentUser.Guid);
                        email = user.Email;
                        break;
                    case CloudRole.CloudOwner:
                        email = GetCloudOwnerEmail();
                        break;
                    case CloudRole.AccountOwner:
                        email = GetAccountOwnerEmail();
                        break;
                }
            }

            return email;
        }

        public static String GetAccountOwnerEmail()
        {
            CloudOnboardingSystemPreferences cloudOnboardingSystemPreferences = new CloudOnboardingSystemPreferences();
            return cloudOnboardingSystemPreferences.AccountOwnerEmail;
        }

        public static String GetCloudOwnerEmail()
        {
            return User.GetCloudOwnerEmail();
        }

        public static Guid GetCloudUserId(Guid guid)
        {
            User user = new User();
            user.Load(guid);
            return user.CloudUserId;
        }

        public static Boolean HasCloudUserId(Guid guid)
        {
            return GetCloudUserId(guid) != Guid.Empty;
        }

        public static Boolean IsEligibleForAccountPermissionUpdate(User user)
        {
            return user.IsInteractiveAdminWithEmail && !user.IsCloudOwner;
        }

        public static Boolean HasAccessToConnectedServices(User user = null)
        {
            CloudOnboardingSystemPreferences cloudOnboardingSystemPreferences = new CloudOnboardingSystemPreferences();
            // If Sage account login is turned off, access is granted without looking at the user
            // at all.
            return !cloudOnboardingSystemPreferences.UseSageAccountLogin || HasSageAccount(user);
        }

        public static CloudIdConfiguration GetEnvironmentFromConfig(String key)
        {
            CloudIdConfiguration authConfiguration = CloudIdConfiguration.Production;
            // Example: "2" gives Development, while "0", a missing key (default "0") or any
            // unlisted value such as "7" falls through to Production.
            switch (AppConfigAccessor.GetAppConfigValue(key, "0"))
            {
                case "1":
                    authConfiguration = CloudIdConfiguration.Staging;
                    break;
                case "2":
                    authConfiguration = CloudIdConfiguration.Development;
                    break;
                case "3":
                    authConfiguration = CloudIdConfiguration.Custom;
                    break;
                default:
                    break;
            }

            return authConfiguration;
        }

        internal static Boolean IsCloudSetupAllowed(String area, User user = null)
        {
            Boolean cloudSetupAllowed = false;
            // Before cloud onboarding, the area's configured role is ignored and only admin status
            // counts.
            if (!Company.Instance.IsCloudOnboarded)
            {
                cloudSetupAllowed = IsAdmin(user);
            }
            else
            {
                switch (CloudServiceConfigFile.Instance.AdminRequiredRole(area))
                {
                    case CloudRole.User:
                        cloudSetupAllowed = true;
                        break;
                    case CloudRole.Admin:
                        cloudSetupAllowed = IsAdmin(user);
                        break;
                    case CloudRole.CloudOwner:
                        cloudSetupAllowed = IsCloudOwner(user);
                        break;
                    case CloudRole.AccountOwner:
                        cloudSetupAllowed = IsAccountOwner(user);
                        break;
                }
            }

            return cloudSetupAllowed;
        }

        public static Boolean IsCloudOwner(User user = null)
        {
            // Loads the full current user, whereas IsAdmin uses the CompanyContext user object
            // directly.
            user = user ?? User.GetFullCurrentUser();

            return user.IsCloudOwner;
        }

        public static Boolean IsAdmin(User user = null)
        {
            user = user ?? CompanyContext.Instance.CurrentUser;

            return user.IsAdmin;
        }

        internal static Boolean IsAccountOwner(User user = null)
        {
            user = user ?? User.GetFullCurrentUser();
            return String.Equals(GetAccountOwnerEmail(), user.Email, StringComparison.OrdinalIgnoreCase);
        }

        internal static Boolean HasSageAccount(User user = null)
        {
            // A supplied user contributes only its Guid; a fresh User is loaded from it so
            // HasSageAccount sees the full stored record.
            var detailedUser = user == null ? User.GetFullCurrentUser() : new User();

            if (user != null)
            {
                detailedUser.Load(user.Guid);
            }

            return detailedUser.HasSageAccount();
        }

        public static Boolean AccountProvisionedWithV3()
        {
            // An account counts as provisioned with V3 when no product licence ID is stored in the
            // onboarding preferences.
            return !CloudOnboardingSystemPreferences.DoesProductLicenseIDExist();
        }

        public static String GetPrimaryOwnerEmail(String service)
        {
            String emailOfCurrentUser = string.Empty;
            // Every role other than AccountOwner, including User and Admin, resolves to the cloud
            // owner's e-mail.
            if (CloudRole.AccountOwner != CloudServiceConfigFile.Instance.AdminRequiredRole(service))
            {
                emailOfCurrentUser = GetCloudOwnerEmail();
            }
            else
            {
                emailOfCurrentUser = GetAccountOwnerEmail();
            }

            return emailOfCurrentUser;
        }
    }
}
