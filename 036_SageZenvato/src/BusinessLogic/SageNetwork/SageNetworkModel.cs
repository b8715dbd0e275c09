/*
 * Static entry points for the network feature. They cover availability gates built from feature
 * flags, retirement, obsolescence, entitlement and onboarding state, and location checks that tell
 * whether the open company data sits where it was onboarded. They also build URLs and log paths
 * and run the authorization flows. No preference values are cached; members that need them
 * construct a new SageNetworkSystemPreferences and read it on the spot. Both authorization methods
 * create a SageNetworkAuthModel, try to get a token and then record the outcome through
 * SetReauthorizationNeeded.
 */
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Win32;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.IO;

namespace Sage.Zenvato.BusinessLogic.SageNetwork
{
    public class SageNetworkModel
    {
        public const string SageNetworkProvisioningLabel = "network";
        public static readonly string INTERNAL_SHORTNAME_NETWORK = "SN";
        private const string SAGE_NETWORK_SERVER_ENVIRONMENT_KEY = "SageNetworkServer";
        private const string SAGE_CONNECT_URL_KEY = "SageConnectURL";
        private const string FEATURE_NETWORK = "Sage Network";

        public static event EventHandler SageNetworkOnboardingEnded;

        public static string LogFilePath
        {
            get
            {
                // This folder does not depend on the open company, unlike SyncLogFilePath.
                return Path.Combine(ZenvatoPaths.BaseProgramDataPath, @"Sage Network\Logs");
            }
        }

        public static bool SageNetwork_FeatureAccessible
        {
            get
            {
                // Being obsolete does not block access here, which is why IsSageNetworkAvailable
                // and ShouldUpdateExpiry also test SageNetwork_Obsolete.
                return FlavorManager.FeatureEnabled(FEATURE_NETWORK)
                    && !ObsoleteService.IsFeatureRetired(FEATURE_NETWORK);
            }
        }

        public static bool SageNetwork_Obsolete
        {
            get
            {
                return ObsoleteService.IsFeatureObsolete(FEATURE_NETWORK);
            }
        }

        public static bool SageNetwork_Retired
        {
            get
            {
                return ObsoleteService.IsFeatureRetired(FEATURE_NETWORK);
            }
        }

        
        public static string SyncLogFilePath
        {
            get
            {
                // There is one file per company, so company Guid g gives "g-SyncError.log" in
                // ZenvatoPaths.DataPath.
                return Path.Combine(ZenvatoPaths.DataPath, String.Format("{0}-SyncError.log",
                                                                              Company.Instance.Guid));
            }
        }

        /// <summary>
        /// Return true if data is already onboarded with an access token, so it can sync at any computer if the company file migrates
        /// </summary>
        public static bool HasOnboardingLocation
        {
            get
            {
                var sysPref = new SageNetworkSystemPreferences();
                // Both the directory and the host must be set; if only one is stored, there is no
                // onboarding location.
                return !string.IsNullOrEmpty(sysPref.OnboardingDirectory) && !string.IsNullOrEmpty(sysPref.OnboardingHost);
            }
        }

        /// <summary>
        /// Checks the data is already onboarded for local sync and that this instance is the data has moved to still sync.
        /// When company data moves this will allow us to identify the sync instance is the one onboarded on the app or a moved UNC location the onboarded via the local SQL Server.
        /// </summary>
        public static bool IsOnboardingLocation
        {
            get
            {
                bool onBoardingLocation = false;

                var sysPref = new SageNetworkSystemPreferences();

                // If the database server differs from the stored host, the result is false
                // whatever the path is.
                if (string.Equals(Company.Instance.DBNServer, sysPref.OnboardingHost, StringComparison.OrdinalIgnoreCase))
                {
                    // The current path is made absolute and passed through Win32UNC.GetUNCPath,
                    // the same way SetLocation stored the onboarding directory.
                    var fullPath = Win32UNC.GetUNCPath(Path.GetFullPath(CompanyContext.Instance.CompanyDataPath));

                    // When both paths are UNC or both are local, they must match exactly, ignoring
                    // case.
                    if (Win32UNC.IsUNCPath(fullPath) == Win32UNC.IsUNCPath(sysPref.OnboardingDirectory))
                    {
                        onBoardingLocation = string.Equals(fullPath,
                            sysPref.OnboardingDirectory, StringComparison.OrdinalIgnoreCase);
                    }
                    else if (Win32UNC.IsUNCPath(fullPath))
                    {
                        // If the current path is UNC and the stored one is local, the share root
                        // is dropped and only the tail is compared: \\srv\share\Data\Co leaves
                        // \Data\Co, and D:\Data\Co ends with that, so it matches.
                        var fileInfo = fullPath.Substring(Path.GetPathRoot(fullPath).Length);
                        onBoardingLocation = sysPref.OnboardingDirectory.EndsWith(fileInfo, StringComparison.OrdinalIgnoreCase);
                    }
                    else
                    {
                        // In the mirror case, a stored \\srv\share\Data\Co leaves \Data\Co, and a
                        // current D:\Data\Co ends with it.
                        var fileInfo = sysPref.OnboardingDirectory.Substring(Path.GetPathRoot(sysPref.OnboardingDirectory).Length);
                        onBoardingLocation = fullPath.EndsWith(fileInfo, StringComparison.OrdinalIgnoreCase);
                    }
                }

                return onBoardingLocation;
            }
        }

        /// <summary>
        /// The checks short-circuit left to right, so the onboarding lookup runs only when every
        /// earlier condition holds.
        /// </summary>
        public static bool ShouldUpdateExpiry =>
            !CloudServiceConfigFile.Instance.ExpiryOnlyCE(INTERNAL_SHORTNAME_NETWORK)
            && Company.IsEligibleForCloudFeatures()
            && SageNetwork_FeatureAccessible
            && !SageNetwork_Obsolete
            && IsSageNetworkOnboarded();

        #region Access Control

        public static bool AdministrativeTaskAllowed()
        {
            // check to ensure the company file is eligible for CloudID/CloudServices
            return CloudServiceModel.IsCloudSetupAllowed(
                INTERNAL_SHORTNAME_NETWORK, null);
        }
        
        public static string AdministrativeTaskRequiredEmail()
        {
            return CloudServiceModel.GetRequiredEmailForAdminTask(
                INTERNAL_SHORTNAME_NETWORK);
        }

        public static bool IsSageNetworkOnboarded()
        {
            var sysPrf = new SageNetworkSystemPreferences();
            // The company counts as onboarded once a tenant id other than the empty string is
            // stored.
            return sysPrf.TenantID != string.Empty;
        }

        /// <summary>
        /// Check if the company is authorized which means that it has a refreshtoken.
        /// </summary>
        public static bool IsSageNetworkAuthorized()
        {
            var sysPrf = new SageNetworkSystemPreferences();
            // Only the presence of a stored refresh token is checked, not whether the service
            // still accepts it.
            return !string.IsNullOrEmpty(sysPrf.SageNetworkRefreshToken);
        }

        public static bool IsSageNetworkRetiredAllowed()
        {
            return SageNetwork_Retired;
        }

        public static bool SageNetwork_isAnyAccessAllowed
        {
            get
            {
                return SageNetwork_ManageEmpAccessAllowed;
            }
        }
        public static bool SageNetwork_ManageEmpAccessAllowed
        {
            get
            {             
                    return UserHasSageNetworkAccess(CompanyContext.Instance.CurrentUser);                
            }
        }

        //check if the user is eligible for every other sll check needed.
        public static bool IsSageNetworkAvailable
        {
            get
            {                
                return Company.IsEligibleForCloudFeatures()            
                    && SageNetwork_FeatureAccessible
                    && !SageNetwork_Obsolete
                    && IsEntitled();
            }
        }

        public static bool UserHasSageNetworkAccess(User user)
        {
            return true; 
        }
        #endregion

        #region Authentication
        public static bool IsEntitled()
        {
            return CloudServiceModel.IsCloudEntitled();
        }
        

        //Returns the Url to point for some other callers
        public static string GetSageConnectURL()
        {
            // Production is used for "0", for a missing setting and for any value other than "1",
            // "2" or "3".
            CloudIDAuthModel.CloudIdConfiguration serverConfiguration = CloudIDAuthModel.CloudIdConfiguration.Production;

            string serverLocation = AppConfigAccessor.GetAppConfigValue(SAGE_NETWORK_SERVER_ENVIRONMENT_KEY, "0");
            switch (serverLocation)
            {
                case "1":
                    serverConfiguration = CloudIDAuthModel.CloudIdConfiguration.Staging;
                    break;
                case "2":
                    serverConfiguration = CloudIDAuthModel.CloudIdConfiguration.Development;
                    break;
                case "3":
                    serverConfiguration = CloudIDAuthModel.CloudIdConfiguration.Custom;
                    break;
            }

            string url;
            if (serverConfiguration == CloudIDAuthModel.CloudIdConfiguration.Production)
            {
                url  = ResourceManager.Instance.GetString(SAGE_CONNECT_URL_KEY);
            }
            else
            {
                // Outside production the app config may override the URL, with the resource string
                // as the fallback.
                url = AppConfigAccessor.GetAppConfigValue(
                    SAGE_CONNECT_URL_KEY,
                    ResourceManager.Instance.GetString(SAGE_CONNECT_URL_KEY));
            }

            var sysPref = new SageNetworkSystemPreferences();
            if (!string.IsNullOrEmpty(sysPref.TenantID))
            {
                // A base U and tenant T1 give U?datasetid=T1, and without a tenant the base URL is
                // returned unchanged.
                url = $"{url}?datasetid={sysPref.TenantID}";
            }

            return url;
        }

        public static bool IsSyncAvailable()
        {
            return SageNetwork_FeatureAccessible && IsSageNetworkOnboarded();
        }

        /// <summary>
        /// Attempt to authorize (if necessary).
        /// </summary>
        /// <returns></returns>
        public static bool AuthorizeSageNetwork()
        {
            // The user is prompted straight away, with no silent attempt or token cleanup first,
            // and the result is recorded either way.
            var authorized = true;
            SageNetworkAuthModel authenticationModel = new SageNetworkAuthModel();
            if (!authenticationModel.Authorize(true))
            {
                authorized = false;

                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.eServiceCall, "Sage Network authorization failed.");
            }

            SetReauthorizationNeeded(!authorized);

            return authorized;
        }

        public static bool IsSageNetworkReAuthorizationRequired()
        {
            SageNetworkSystemPreferences sysPref = new SageNetworkSystemPreferences();
            return sysPref.SageNetworkNeedsReAuth;
        }

        public static void RaiseSageNetworkOnboardingEnded()
        {
            // The sender is null because the event is static.
            SageNetworkOnboardingEnded?.Invoke(null, EventArgs.Empty);
        }

        public static void GetLastSyncInfo(out string lastStatus, out DateTime lastSyncDateTime)
        {
            var sysPref = new SageNetworkSystemPreferences();
            lastStatus = sysPref.LastStateSync;
            lastSyncDateTime = sysPref.LastTimeSync;
        }

        public static void SetLocation(SageNetworkSystemPreferences sysPref)
        {
            // These values are written into the given preferences without saving, so the caller
            // must save them; IsOnboardingLocation later compares against them.
            sysPref.OnboardingDirectory = Win32UNC.GetUNCPath(Path.GetFullPath(CompanyContext.Instance.CompanyDataPath));
            sysPref.OnboardingHost = Company.Instance.DBNServer;
        }

        public static void SetReauthorizationNeeded(bool isReauthorizationNeeded)
        {
            var sysPref = new SageNetworkSystemPreferences();
            sysPref.SageNetworkNeedsReAuth = isReauthorizationNeeded;
            // On failure the stored refresh token is also emptied, so IsSageNetworkAuthorized
            // reports false until a new token is stored.
            if (isReauthorizationNeeded)
            {
                sysPref.SageNetworkRefreshToken = string.Empty;
            }
            sysPref.Save();
        }

        /// <summary>
        /// With force true the silent Authorize(false) attempt is skipped.
        /// </summary>
        public static bool ReauthorizeIfNeeded(bool force = false)
        {
            SageNetworkAuthModel authenticationModel = new SageNetworkAuthModel();

            var authorized = false;
            if (!force)
            {
                authorized = authenticationModel.Authorize(false);
            }

            if (!authorized)
            {
                // Silent authorization failed or was skipped; clear the tokens and prompt the user
                authenticationModel.CleanUpToken(false);
                authorized = authenticationModel.Authorize(true);
            }
            SetReauthorizationNeeded(!authorized);
            return authorized;
        }
        #endregion
    }
}
