/*
 * Wraps the Connected Bridge client in a lazily created singleton that provisions cloud accounts,
 * users and product subscriptions, then copies the returned identifiers into the company record
 * and several system-preference stores. Every remote call goes through the ConnectedBridgeAPI
 * property, which rebuilds the client whenever the access token or base URL has changed. Results
 * are checked against BridgeResult.Success and failures are written by LogBridgeError. The HR and
 * payroll flows branch on CloudServiceModel.AccountProvisionedWithV3(), and body building, the
 * endpoint and result processing each repeat that same check so they agree on the version.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Sage.ConnectedBridge.API;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.BusinessLogic.PriteBex;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.ConnectedBridge.Contracts;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SerialNumberManager = Sage.Zenvato.BusinessLogic.ApplicationLogic.SerialNumberManager;

namespace Sage.Zenvato.ConnectedBridge
{
    /// <summary>
    /// Callers reach it only through Instance; most public methods return the bridge result to the
    /// caller whether it succeeded or not.
    /// </summary>
    public class ConnectedBridgeService
    {
        /// <summary>
        /// Set on the first read of Instance and reused for the rest of the process.
        /// </summary>
        private static ConnectedBridgeService s_instance;

        /// <summary>
        /// Cached client, replaced by the ConnectedBridgeAPI getter when its token or base path no
        /// longer match. IsServiceUnavailable reads this field directly, so it reports the last
        /// call without creating a client.
        /// </summary>
        private ConnectedBridgeAPI m_apiInstance;

        /// <summary>
        /// Position in ProductInstances and ProductLicenses that SaveLicenseID and the V4 result
        /// processors treat as the primary entry: the first one in each list.
        /// </summary>
        private const int PRIMARY_PRODUCT_INDEX = 0;
        private const int PRIMARY_LICENSE_INDEX = 0;

        /// <summary>
        /// The private constructor forces all access through Instance.
        /// </summary>
        private ConnectedBridgeService()
        {
        }

        /// <summary>
        /// The first read creates the service and every later read returns that same object.
        /// </summary>
        public static ConnectedBridgeService Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ConnectedBridgeService();
                }

                return s_instance;
            }
        }

        private ConnectedBridgeAPI ConnectedBridgeAPI
        {
            get
            {
                // The token is fetched on every access so that the comparison below always sees
                // the current token.
                string accessToken = CloudIdAuthClient.Instance.AuthModel.GetAccessToken(false);
                // Drops the cached client when either the token or the URL differs from what it
                // was built with. For example, after a token refresh the next call builds a fresh
                // client instead of reusing one that holds the old token.
                if (m_apiInstance != null && (m_apiInstance.AccessToken != accessToken || m_apiInstance.BasePath != BasePath))
                {
                    m_apiInstance = null;
                }

                // Covers both first use and a client dropped just above.
                if (m_apiInstance == null)
                {
                    m_apiInstance = new ConnectedBridgeAPI(accessToken, BasePath);
                }

                return m_apiInstance;
            }
        }

        public string BasePath
        {
            get
            {
                // Only a ConnectedBridgeAuthModel carries a bridge URL. Any other auth model
                // yields null, which is passed on to the API constructor unchanged.
                if (CloudIdAuthClient.Instance.AuthModel is BusinessLogic.ConnectedBridge.ConnectedBridgeAuthModel cbAuthModel)
                {
                    return cbAuthModel.ConnectedBridgeUrl;
                }

                return null;
            }
        }

        /// <summary>
        /// True only when the last call on the cached client ended in ServerUnavailable or Timeout.
        /// It is false before any client exists and for every other result, including other errors.
        /// </summary>
        public bool IsServiceUnavailable
        {
            get
            {
                bool result = false;

                if (m_apiInstance != null)
                {
                    switch (m_apiInstance.LastBridgeResult)
                    {
                        case BridgeResult.ServerUnavailable:
                        case BridgeResult.Timeout:
                            result = true;
                            break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Sends the standard account body. On success it saves company IDs, payment preferences,
        /// the primary license ID and cloud onboarding preferences, in that order. On failure
        /// nothing is saved and the failure is logged; the result is returned either way.
        /// </summary>
        public async Task<ProvisionAccountResult> ProvisionAccount(string email, string username)
        {
            ProvisionAccountInfo provisionAccountInfo = new ProvisionAccountInfo(email, username);
            ProvisionAccountResult result = await ConnectedBridgeAPI.ProvisionAccount(provisionAccountInfo);

            if (result.BridgeResult == BridgeResult.Success)
            {
                // Company.Save runs between EndExclusiveAccess and StartExclusiveAccess(true).
                // Keep that bracket when moving or adding company writes.
                GeneralInterop.EndExclusiveAccess();

                // An absent or empty GUID leaves the stored dataset ID unchanged rather than
                // writing zeros.
                if (result.DatasetIdentifier.HasValue && result.DatasetIdentifier.Value != Guid.Empty)
                {
                    Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveDataSetID = result.DatasetIdentifier.Value.ToString();
                }

                if (result.AccountId.HasValue)
                {
                    Sage.Zenvato.BusinessLogic.Company.Instance.CloudAccountId = result.AccountId.Value;
                }

                if (result.BusinessId.HasValue)
                {
                    Sage.Zenvato.BusinessLogic.Company.Instance.CloudBusinessId = result.BusinessId.Value;
                }

                Sage.Zenvato.BusinessLogic.Company.Instance.Save();

                GeneralInterop.StartExclusiveAccess(true);

                PaymentSystemPreferences paymentSystemPreferences = new PaymentSystemPreferences();
                // Company and organisation IDs from the auth block are stored as strings.
                paymentSystemPreferences.CompanyId = result.Auth.CompanyId.ToString();
                paymentSystemPreferences.OrganizationId = result.Auth.OrganisationId.ToString();

                // WriteKey is skipped when the signing key is null or empty.
                if (!String.IsNullOrEmpty(result.Auth.SigningKey))
                {
                    paymentSystemPreferences.WriteKey(result.Auth.SigningKey);
                }

                // The admin email comes from the request body that was built from the email
                // argument, not from the response.
                paymentSystemPreferences.AdminEmail = provisionAccountInfo.User.Email;

                paymentSystemPreferences.Save();

                // Stores the ProductId of the first license of the first product instance; see
                // SaveLicenseID.
                SaveLicenseID(result);

                CloudOnboardingSystemPreferences cloudPreferences = new CloudOnboardingSystemPreferences();
                // The account-owner subscription is copied only when the request carried a
                // non-blank subscription ID.
                if (!string.IsNullOrWhiteSpace(provisionAccountInfo.ProductSubscription.SubscriptionId))
                {
                    cloudPreferences.AccountOwnerSubscription = provisionAccountInfo.ProductSubscription.SubscriptionId;
                }

                // Takes the first product instance whose code matches the
                // ConnectedBridgeProductCode resource, ignoring case. Null entries and null codes
                // fail the == true test and are skipped.
                V4ProductInstanceInfo productInstance = result.ProductInstances?.FirstOrDefault(
                    pi => pi?.ProductCode?.Equals(ResourceManager.Instance.GetString("ConnectedBridgeProductCode"), StringComparison.OrdinalIgnoreCase) == true);
                // A missing instance or an empty tenant is only logged. The onboarding preferences
                // are still saved, with CloudTenantID left unset.
                if (productInstance != null && productInstance.TenantId != null && productInstance.TenantId != Guid.Empty)
                {
                    cloudPreferences.CloudTenantID = productInstance.TenantId.ToString();
                }
                else
                {
                    LogBridgeError("Provision Account - Invalid or Missing Product Instance with valid TenantId", result);
                }

                cloudPreferences.Save();                
            }
            else
            {
                LogBridgeError("Provision Account", result);
            }

            return result;
        }

        /// <summary>
        /// Builds the HR body for the account's version and sends it to the matching endpoint.
        /// ProcessHRProvisionAccountResult runs whatever BridgeResult is; callers check success on
        /// the returned result.
        /// </summary>
        public async Task<ProvisionAccountResult> ProvisionHRAccount(string email, string username)
        {
            IProvisionAccountInfo provisionAccountInfo = PrepareHRProvisionAccountBody(email, username);

            ProvisionAccountResult result = await ProvisionAccountByVersion(provisionAccountInfo);

            ProcessHRProvisionAccountResult(result);

            return result;
        }

        /// <summary>
        /// Same sequence as ProvisionHRAccount, using the payroll body and payroll result
        /// processing.
        /// </summary>
        public async Task<ProvisionAccountResult> ProvisionPayrollAccount(string email, string username)
        {
            IProvisionAccountInfo provisionAccountInfo = PreparePayrollProvisionAccountBody(email, username);

            ProvisionAccountResult result = await ProvisionAccountByVersion(provisionAccountInfo);

            ProcessPayrollProvisionAccountResult(result);

            return result;
        }

        /// <summary>
        /// Parses the stored network product license ID as a GUID and unlinks the current cloud
        /// business from it. Returns true only when the bridge reports Success; the failure itself
        /// is logged by UnLinkBusinessFromSageNetwork.
        /// </summary>
        public async Task<bool> OffboardSageNetwork() 
        {
            SageNetworkSystemPreferences sageNetworkSystemPreferences = new SageNetworkSystemPreferences();
            var productLicenseId = new Guid(sageNetworkSystemPreferences.SageNetworkProductLicenseId);
            Result unLinkResult = await Instance.UnLinkBusinessFromSageNetwork(productLicenseId, Company.Instance.CloudBusinessId);
            if (unLinkResult.BridgeResult == BridgeResult.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the network body and stores tenant, subscription and license IDs taken from the
        /// first product instance whose code is exactly "network". Unlike the
        /// ConnectedBridgeProductCode lookups, this match is case-sensitive. The preferences are
        /// saved whatever BridgeResult is.
        /// </summary>
        public async Task<ProvisionAccountResult> ProvisionSageNetworkAccount(string email, string username)
        {
            var provisionAccountInfo = new SageNetworkProvisionAccountInfo(email, username);
            var result = await ConnectedBridgeAPI.ProvisionAccount(provisionAccountInfo);

            Guid? tenantId = result?.ProductInstances?.Where(pi => pi?.ProductCode?.Equals("network") == true)?.FirstOrDefault()?.TenantId;
            // An invalid tenant is only logged. A missing tenant is saved as null, while an empty
            // GUID is saved as its all-zero string form.
            if (!tenantId.HasValue || tenantId.Value == Guid.Empty)
            {
                LogBridgeError("Provision Account invalid TenandId", result);
            }

            SageNetworkSystemPreferences sageNetworkSystemPreferences = new SageNetworkSystemPreferences();
            sageNetworkSystemPreferences.TenantID = tenantId?.ToString();
            // The subscription ID is read from the top level of the result, not from the product
            // instance.
            sageNetworkSystemPreferences.SageNetworkProductSubscriptionId = result.ProductSubscriptionId.ToString();

            // The license ID is the ProductId of the same "network" instance. As with the tenant,
            // a bad value is logged and still saved.
            Guid? productLicenseId = result?.ProductInstances?.Where(pi => pi?.ProductCode?.Equals("network") == true)?.FirstOrDefault()?.ProductId;
            if (!productLicenseId.HasValue || productLicenseId.Value == Guid.Empty)
            {
                LogBridgeError("Provision Account invalid productLicenseId", result);
            }

            sageNetworkSystemPreferences.SageNetworkProductLicenseId = productLicenseId?.ToString();
            // Both dates are stored without their time part: the onboarding date is the
            // server-local date and the expiration is the grace-period end date.
            sageNetworkSystemPreferences.OnboardingDate = CompanyContext.Instance.ServerLocalDateTimeExtrapolated.Date;
            sageNetworkSystemPreferences.SubscriptionExpirationDate = SageDriveService.EndDateWithGracePeriod.Date;
            // SetLocation runs before Save, so whatever it sets on these preferences is persisted
            // by the same save.
            SageNetworkModel.SetLocation(sageNetworkSystemPreferences);
            sageNetworkSystemPreferences.Save();

            return result;
        }

        /// <summary>
        /// Unlinks the cloud user with the given ID from the current company's cloud business. Only
        /// failures are logged, and the result is returned as is.
        /// </summary>
        public async Task<Result> UnlinkCurrentOpenBusinessUser(Guid cloudID)
        {
            Result result = await ConnectedBridgeAPI.UnlinkBusinessUser(Company.Instance.CloudBusinessId, cloudID);

            if (result.BridgeResult != BridgeResult.Success)
            {
                LogBridgeError("Unlink Business User", result);
            }

            return result;
        }

        /// <summary>
        /// Sends a freshly constructed UpdateBusinessInfo for the current cloud business; the
        /// body's contents come from that constructor.
        /// </summary>
        public async Task<Result> UpdateCurrentOpenBusiness()
        {  
            Result result = await ConnectedBridgeAPI.UpdateBusiness(Company.Instance.CloudBusinessId, new UpdateBusinessInfo());

            if (result.BridgeResult != BridgeResult.Success)
            {
                LogBridgeError("Update Business", result);
            }

            return result;
        }

        /// <summary>
        /// Unlinks a product instance, given by its license ID, from a business.
        /// OffboardSageNetwork calls it with the stored network license and the company's business
        /// ID.
        /// </summary>
        public async Task<Result> UnLinkBusinessFromSageNetwork(Guid ProductLicenseId, Guid BusinessId)
        {
            Result result = await ConnectedBridgeAPI.UnlinkProductInstanceBusiness(ProductLicenseId, BusinessId);

            if (result.BridgeResult != BridgeResult.Success)
            {
                LogBridgeError("UnLinkBusinessFromSageNetwork Failed ", result);
            }
            return result;
        }

        /// <summary>
        /// Uses the target user's stored CloudUserId, so the user must already have been
        /// provisioned for the call to address the right cloud user.
        /// </summary>
        public async Task<Result> UpdateCurrentOpenBusinessUser(User targetUser)
        {
            Result result = await ConnectedBridgeAPI.UpdateBusinessUser(Company.Instance.CloudBusinessId, targetUser.CloudUserId, new UpdateBusinessUserInfo(targetUser));

            if (result.BridgeResult != BridgeResult.Success)
            {
                LogBridgeError("Update Business User", result);
            }

            return result;
        }

        /// <summary>
        /// Provisions one local user in the cloud. On success with a non-empty UserId it records
        /// that cloud ID on the stored user. A failure log names the user.
        /// </summary>
        public async Task<ProvisionUserResult> ProvisionUser(User user)
        {
            ProvisionUserInfo userInfo = new ProvisionUserInfo(user);

            ProvisionUserResult result = await ConnectedBridgeAPI.ProvisionUser(userInfo);
            if (result.BridgeResult == BridgeResult.Success)
            {
                if (result.UserId.HasValue && result.UserId.Value != Guid.Empty)
                {
                    // A fresh User is loaded by UserID instead of saving the passed object, so
                    // only CloudUserId changes on top of the stored record.
                    User localUser = new User();
                    localUser.Load(user.UserID);
                    localUser.CloudUserId = result.UserId.Value;
                    // The save is bracketed by BeginWriteOperation and EndWriteOperation.
                    localUser.BeginWriteOperation();
                    localUser.Save();
                    localUser.EndWriteOperation();

                    //Forcing CompanyContext to create a new instance of current user on next access
                    CompanyContext.Instance.LogoutCurrentUser();
                }
            }
            else
            {
                // Including the user's name in the operation label tells apart failures for
                // different users in the log.
                string operationName = "Provision User:" + user.Name;
                LogBridgeError(operationName, result);
            }

            return result;
        }

        /// <summary>
        /// Provisions with the last login and user name kept by CloudIDAuthModel and only logs
        /// failures. Unlike ProvisionAccount, it stores none of the returned IDs.
        /// </summary>
        public async Task<ProvisionAccountResult> ProvisionAccountMigration()
        {
            var provisionAccountInfo = new ProvisionAccountInfo(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);
            var result = await ConnectedBridgeAPI.ProvisionAccount(provisionAccountInfo);

            if (result.BridgeResult != BridgeResult.Success)
            {
                LogBridgeError("Provision Account Migration", result);
            }

            return result;
        }

        /// <summary>
        /// Re-runs account provisioning only to read the tenant ID back and store it as
        /// CloudTenantID. Returns false on an exception, a non-Success result, or a missing or
        /// empty tenant; it returns true only after the tenant is saved.
        /// </summary>
        public async Task<bool> RefreshCloudTenantIDAsync()
        {
            const LogFile.LogCategory ACCOUNT_OPERATION = LogFile.LogCategory.ConnectedBridge;
            bool result = false;

            ProvisionAccountInfo provisionAccountInfo = new ProvisionAccountInfo(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);

            ProvisionAccountResult apiResult = null;
            // Only the API call is guarded; an exception here is logged and reported as false.
            try
            {
                apiResult = await ConnectedBridgeAPI.ProvisionAccount(provisionAccountInfo);
            }
            catch(Exception ex)
            {
                ZenvatoLogFile.Instance.Error(ACCOUNT_OPERATION, $"ERROR in RefreshCloudTenantIDAsync:\n{ex}");
                return false;
            }

            if (apiResult.BridgeResult != BridgeResult.Success)
            {
                LogBridgeError("Refresh CloudTenantID", apiResult);
                return false;
            }

            var productInstance = apiResult.ProductInstances?.FirstOrDefault(
                pi => pi?.ProductCode?.Equals(ResourceManager.Instance.GetString("ConnectedBridgeProductCode"), StringComparison.OrdinalIgnoreCase) == true);

            // The tenant check and the product-code match are the same as in ProvisionAccount, but
            // here only CloudTenantID is written.
            if (productInstance?.TenantId != null && productInstance.TenantId != Guid.Empty)
            {
                CloudOnboardingSystemPreferences cloudPreferences = new CloudOnboardingSystemPreferences();
                cloudPreferences.CloudTenantID = productInstance.TenantId.ToString();
                cloudPreferences.Save();
                result = true;
            }
            else
            {
                LogBridgeError("Refresh CloudTenantID - Invalid or Missing Product Instance with valid TenantId", apiResult);
            }

            return result;
        }

        /// <summary>
        /// Provisions HR first and runs payroll only if HR succeeded. The expiration date is
        /// stamped only when both succeed. The returned result is the last call made, so a payroll
        /// failure is returned even though HR succeeded. On an exception, the last assigned result
        /// is returned, or the initial Errored one if none was assigned.
        /// </summary>
        public async Task<Result> UpdateHRProductSubscriptionLicenses()
        {
            const LogFile.LogCategory ACCOUNT_OPERATION = LogFile.LogCategory.ConnectedBridge;

            Result result = new Result { BridgeResult = BridgeResult.Errored };

            try
            {
                var isHRProvisionSuccessful = false;
                var isPYProvisionSuccessful = false;

                // Set to true before the awaited provisioning calls and left set afterwards.
                SerialNumberManager.Instance.EnsureThreadSafe = true;

                result = await ProvisionHRAccount(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);
                if (result.BridgeResult == BridgeResult.Success)
                {
                    isHRProvisionSuccessful = true;
                }
                else
                {
                    LogBridgeError("Update HR Subscription", result);
                }

                if (isHRProvisionSuccessful)
                {
                    result = await ProvisionPayrollAccount(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);
                    if (result.BridgeResult == BridgeResult.Success)
                    {
                        isPYProvisionSuccessful = true;
                    }
                    else
                    {
                        LogBridgeError("Update PY Subscription", result);
                    }
                }

                if (isHRProvisionSuccessful && isPYProvisionSuccessful)
                {
                    PriteBexSystemPreferences expdtSysPref = new PriteBexSystemPreferences();
                    // Only the date part of the grace-period end is stored.
                    expdtSysPref.SubscriptionExpiresDate = SageDriveService.EndDateWithGracePeriod.Date;
                    expdtSysPref.Save();
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(ACCOUNT_OPERATION, $"ERROR in UpdateHRProductSubscriptionLicenses HR Subscription:\n" + ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Passes the call straight to the API client with no logging.
        /// </summary>
        public async Task<UserResult> GetUserAsync(string email)
        {
            return await ConnectedBridgeAPI.GetUser(email);
        }

        /// <summary>
        /// Synchronous wrapper that runs GetUserAsync on a thread-pool task and blocks the calling
        /// thread until it finishes. GetResult rethrows the task's exception without wrapping it in
        /// an AggregateException.
        /// </summary>
        public UserResult GetUser(string email)
        {
            return Task.Run(async () => {
                 return await GetUserAsync(email);
             }).GetAwaiter().GetResult(); 
        }

        /// <summary>
        /// Builds a ProductSubscriptionInfo only to read its back-office source and ID, then asks
        /// the bridge for the account owner tied to that back office.
        /// </summary>
        public async Task<UserResult> GetObfuscatedAccountOwner()
        {
            ProductSubscriptionInfo productSubscription = new ProductSubscriptionInfo();

            var userInfo = await ConnectedBridgeAPI.GetAccountOwnerByBackOffice(productSubscription.BackOfficeSource, productSubscription.BackOfficeId);

            return userInfo;
        }

        /// <summary>
        /// async void: callers cannot await it, so its exceptions are logged here. It
        /// does nothing unless Drive is active, the company is cloud onboarded and an access token
        /// exists.
        /// </summary>
        public async void ProvisionCurrentUser()
        {
            try
            {
                if (!Company.Instance.LiveSageDriveActive || !Company.Instance.IsCloudOnboarded || string.IsNullOrEmpty(CloudIdAuthClient.Instance.AuthModel.GetAccessToken(false)))
                {
                    return;
                }

                // The signed-in login is matched against local user emails below; with no login
                // there is nothing to match, so the method returns.
                string currentUser = CloudIdAuthClient.Instance.AuthModel.GetLastUserLogin();

                if (string.IsNullOrEmpty(currentUser))
                {
                    return;
                }

                UserList users = new UserList();
                // Loads the user list using its own default Filter.
                users.Load(users.Filter);

                foreach (User user in users)
                {
                    // The email match ignores case, and the loop stops at the first match whether
                    // or not that user is provisioned.
                    if (string.Compare(currentUser, user.Email, true) == 0)
                    {
                        //in this case, user has been created properly and is already synched with backbone. We don't want to see the activation email again
                        if (user.CloudUserId != Guid.Empty)
                        {
                            break;
                        }

                        // Task.Run unwraps the returned task, so the await waits for ProvisionUser
                        // to finish, not just to start.
                        await Task.Run(() => {
                            return ProvisionUser(user);
                        });

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // No caller awaits this method, so a failure is logged here rather than left unobserved.
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.ConnectedBridge, $"ERROR in ProvisionCurrentUser:\n{ex}");
            }
        }

        /// <summary>
        /// Provisions the network body first and the standard account body only if that succeeded.
        /// The network expiration date is stamped when both succeed. The two log labels tell which
        /// step failed, and the returned result is the last call made.
        /// </summary>
        public async Task<Result> UpdateSNProductSubscriptionLicenses()
        {
            const LogFile.LogCategory ACCOUNT_OPERATION = LogFile.LogCategory.ConnectedBridge;

            Result result = new Result { BridgeResult = BridgeResult.Errored };

            try
            {

                // Set to true before the awaited provisioning calls and left set afterwards.
                SerialNumberManager.Instance.EnsureThreadSafe = true;

                SageNetworkProvisionAccountInfo provisionAccountInfo = new SageNetworkProvisionAccountInfo(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);
                result = await ConnectedBridgeAPI.ProvisionAccount(provisionAccountInfo);
                if (result.BridgeResult == BridgeResult.Success)
                {
                    ProvisionAccountInfo provisionAccountInfo2 = new ProvisionAccountInfo(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);
                    result = await ConnectedBridgeAPI.ProvisionAccount(provisionAccountInfo2);
                    if (result.BridgeResult == BridgeResult.Success)
                    {
                        SageNetworkSystemPreferences expdtSysPref = new SageNetworkSystemPreferences();
                        // Only the date part of the grace-period end is stored.
                        expdtSysPref.SubscriptionExpirationDate = SageDriveService.EndDateWithGracePeriod.Date;
                        expdtSysPref.Save();
                    }
                    else
                    {
                        LogBridgeError("Update Sage 50 US Product Subscription Licenses", result);
                    }
                }
                else
                {
                    LogBridgeError("Update Sage Network Product Subscription Licenses", result);
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(ACCOUNT_OPERATION, string.Format("ERROR in UpdateSNProductSubscriptionLicenses :\n{0}", ex));
            }

            return result;
        }

        /// <summary>
        /// Writes one error line holding the operation, BridgeResult, error code, ErrorDetails as
        /// JSON and correlation ID. Every access is null-conditional, so a null result gives empty
        /// fields and the JSON text null instead of throwing.
        /// </summary>
        private void LogBridgeError(string operation, Result result)
        {
            const LogFile.LogCategory ACCOUNT_OPERATION = LogFile.LogCategory.ConnectedBridge;
            string logString = "Connected Bridge: " + operation + " failed with result: " + result?.BridgeResult + " - code: " + result?.ErrorCode + " - details: " + JsonConvert.SerializeObject(result?.ErrorDetails) + " - correlation id: " + result?.CorrelationId;
            ZenvatoLogFile.Instance.Error(ACCOUNT_OPERATION, logString);
        }

        /// <summary>
        /// For non-V3 accounts this is true when the stored expiration day differs from the current
        /// grace-period end day, or when forceExpiration is set; only dates are compared, so
        /// differing times on the same day count as equal. V3 accounts always get false, even when
        /// forced.
        /// </summary>
        public bool ShouldUpdateProductSubscriptionLicenses(DateTime subscriptionExpirationDate, bool forceExpiration)
        {
            if (!CloudServiceModel.AccountProvisionedWithV3())
            {
                return
                    subscriptionExpirationDate.Date != SageDriveService.EndDateWithGracePeriod.Date ||
                    forceExpiration;
            }

            return false;
        }

        /// <summary>
        /// Takes the ProductId of the first license of the first product instance. A null
        /// ProductInstances, instance or ProductLicenses gives null, and that null is still saved.
        /// </summary>
        private static void SaveLicenseID(ProvisionAccountResult result)
        {
            CloudOnboardingSystemPreferences cloudSysPref = new CloudOnboardingSystemPreferences();
            cloudSysPref.ProductLicenseID = result.ProductInstances?[PRIMARY_PRODUCT_INDEX]?.ProductLicenses?[PRIMARY_LICENSE_INDEX]?.ProductId.ToString();
            cloudSysPref.Save();
        }

        /// <summary>
        /// Chooses the V3 or the standard HR contract by the same check that
        /// ProvisionAccountByVersion and ProcessHRProvisionAccountResult use.
        /// </summary>
        private IProvisionAccountInfo PrepareHRProvisionAccountBody(string email, string username)
        {
            IProvisionAccountInfo provisionAccountInfo;

            if (CloudServiceModel.AccountProvisionedWithV3())
            {
                provisionAccountInfo = new Contracts.V3.HRProvisionAccountInfo(email, username);
            }
            else
            {
                provisionAccountInfo = new Contracts.HRProvisionAccountInfo(email, username);
            }

            return provisionAccountInfo;
        }

        /// <summary>
        /// V3 accounts go to V3ProvisionAccount and all others to ProvisionAccount; the body passed
        /// in must match the chosen version.
        /// </summary>
        private async Task<ProvisionAccountResult> ProvisionAccountByVersion(IProvisionAccountInfo provisionAccountInfo)
        {
            ProvisionAccountResult result;

            if (CloudServiceModel.AccountProvisionedWithV3())
            {
                result = await ConnectedBridgeAPI.V3ProvisionAccount(provisionAccountInfo);
            }
            else
            {
                result = await ConnectedBridgeAPI.ProvisionAccount(provisionAccountInfo);
            }

            return result;
        }

        /// <summary>
        /// V3 results carry the IDs at the top level; other results carry them inside
        /// ProductInstances.
        /// </summary>
        private void ProcessHRProvisionAccountResult(ProvisionAccountResult result)
        {
            if (CloudServiceModel.AccountProvisionedWithV3())
            {
                ProcessV3HRProvisionAccountResult(result);
            }
            else
            {
                ProcessV4HRProvisionAccountResult(result);
            }
        }

        /// <summary>
        /// Chooses the V3 or the standard payroll contract by the same check as the matching send
        /// and processing steps.
        /// </summary>
        private IProvisionAccountInfo PreparePayrollProvisionAccountBody(string email, string username)
        {
            IProvisionAccountInfo provisionAccountInfo;

            if (CloudServiceModel.AccountProvisionedWithV3())
            {
                provisionAccountInfo = new Contracts.V3.PayrollProvisionAccountInfo(email, username);
            }
            else
            {
                provisionAccountInfo = new Contracts.PayrollProvisionAccountInfo(email, username);
            }

            return provisionAccountInfo;
        }

        /// <summary>
        /// Dispatches by the same version check, so the stored payroll IDs come from the matching
        /// result shape.
        /// </summary>
        private void ProcessPayrollProvisionAccountResult(ProvisionAccountResult result)
        {
            if (CloudServiceModel.AccountProvisionedWithV3())
            {
                ProcessV3PayrollProvisionAccountResult(result);
            }
            else
            {
                ProcessV4PayrollProvisionAccountResult(result);
            }
        }

        /// <summary>
        /// Reprovisions HR and payroll as the flags ask, where a failure in one does not stop the
        /// other. Then, when both subscription IDs are stored, it updates the HR licenses and then
        /// the payroll licenses and stamps the expiration date. With both flags false and no update
        /// needed, the result stays Errored.
        /// </summary>
        public async Task<Result> V3UpdateHRProductSubscriptionLicenses(bool reprovisionHR, bool reprovisionPY, bool forceExpiration)
        {
            const LogFile.LogCategory ACCOUNT_OPERATION = LogFile.LogCategory.ConnectedBridge;

            Result result = new Result { BridgeResult = BridgeResult.Errored };

            try
            {
                if (reprovisionHR)
                {
                    SerialNumberManager.Instance.EnsureThreadSafe = true;

                    result = await ProvisionHRAccount(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);
                    if (result.BridgeResult != BridgeResult.Success)
                    {
                        LogBridgeError("Update HR Subscription", result);
                    }
                }

                if (reprovisionPY)
                {
                    SerialNumberManager.Instance.EnsureThreadSafe = true;

                    result = await ProvisionPayrollAccount(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);
                    if (result.BridgeResult != BridgeResult.Success)
                    {
                        LogBridgeError("Update PY Subscription", result);
                    }
                }

                PriteBexSystemPreferences expdtSysPref = new PriteBexSystemPreferences();
                // Both stored subscription IDs must be non-blank because each is parsed into a
                // Guid for its update call.
                if (!string.IsNullOrWhiteSpace(expdtSysPref.HRProductSubscriptionId) && !string.IsNullOrWhiteSpace(expdtSysPref.PYProductSubscriptionId))
                {
                    // The update runs if either reprovision flag or forceExpiration is set, or if
                    // the stored expiration day differs from the grace-period end day.
                    if (reprovisionHR ||
                        reprovisionPY ||
                        forceExpiration ||
                        expdtSysPref.SubscriptionExpiresDate.Date != SageDriveService.EndDateWithGracePeriod.Date)
                    {
                        SerialNumberManager.Instance.EnsureThreadSafe = true;

                        result = await ConnectedBridgeAPI.UpdateProductSubscriptionLicenses(
                            Company.Instance.CloudAccountId,
                            new Guid(expdtSysPref.HRProductSubscriptionId),
                            new List<IUpdateProductSubscriptionLicensesInfo>
                            {
                                new UpdateHRProductSubscriptionLicensesInfo()
                            });
                        // The payroll update is sent only after the HR update succeeds. A failure
                        // in either one reaches the check below and is logged under the HR label.
                        if (result.BridgeResult == BridgeResult.Success)
                        {
                            result = await ConnectedBridgeAPI.UpdateProductSubscriptionLicenses(
                            Company.Instance.CloudAccountId,
                            new Guid(expdtSysPref.PYProductSubscriptionId),
                            new List<IUpdateProductSubscriptionLicensesInfo>
                            {
                                new UpdatePayrollProductLicenseInfo()
                            });
                        }

                        if (result.BridgeResult != BridgeResult.Success)
                        {
                            LogBridgeError("Update HR Subscription", result);
                        }
                        else
                        {
                            // The date is stamped only when the last update succeeded, which
                            // requires both updates to have succeeded.
                            expdtSysPref.SubscriptionExpiresDate = SageDriveService.EndDateWithGracePeriod.Date;
                            expdtSysPref.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoLogFile.Instance.Error(ACCOUNT_OPERATION, $"ERROR in V3UpdateHRProductSubscriptionLicenses HR Subscription:\n" + ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Stores the V3 result's top-level TenantId and ProductSubscriptionId along with today's
        /// server-local date as the onboarding date.
        /// </summary>
        private void ProcessV3HRProvisionAccountResult(ProvisionAccountResult result)
        {
            PriteBexSystemPreferences cloudPreferences = new PriteBexSystemPreferences();
            cloudPreferences.TenantID = result.TenantId.ToString();
            cloudPreferences.HRProductSubscriptionId = result.ProductSubscriptionId.ToString();
            cloudPreferences.OnboardingDate = CompanyContext.Instance.ServerLocalDateTimeExtrapolated.Date;
            cloudPreferences.Save();
        }

        /// <summary>
        /// Stores the V3 result's top-level ProductinstanceId and ProductSubscriptionId as the
        /// payroll IDs.
        /// </summary>
        private void ProcessV3PayrollProvisionAccountResult(ProvisionAccountResult result)
        {
            PriteBexSystemPreferences cloudPreferences = new PriteBexSystemPreferences();
            cloudPreferences.ProductInstanceId = result.ProductinstanceId.ToString();
            cloudPreferences.PYProductSubscriptionId = result.ProductSubscriptionId.ToString();
            cloudPreferences.Save();
        }

        /// <summary>
        /// Reads the tenant and license from the first product instance and its first license. The
        /// expiration date is stored as returned, without trimming the time as the other methods
        /// do.
        /// </summary>
        private void ProcessV4HRProvisionAccountResult(ProvisionAccountResult result)
        {
            var sysPref = new PriteBexSystemPreferences();
            sysPref.TenantID = result.ProductInstances?[PRIMARY_PRODUCT_INDEX]?.TenantId.ToString();
            sysPref.HRProductSubscriptionId = result.ProductSubscriptionId.ToString();
            sysPref.HRProductLicenseId = result.ProductInstances?[PRIMARY_PRODUCT_INDEX]?.ProductLicenses?[PRIMARY_LICENSE_INDEX]?.ProductId.ToString();
            sysPref.SubscriptionExpiresDate = SageDriveService.EndDateWithGracePeriod;
            sysPref.OnboardingDate = CompanyContext.Instance.ServerLocalDateTimeExtrapolated.Date;
            sysPref.Save();
        }

        /// <summary>
        /// ProductInstanceId is filled from the first instance's ProductId, and the payroll license
        /// from that instance's first license.
        /// </summary>
        private void ProcessV4PayrollProvisionAccountResult(ProvisionAccountResult result)
        {
            var cloudPreferences = new PriteBexSystemPreferences();
            cloudPreferences.ProductInstanceId = result.ProductInstances?[PRIMARY_PRODUCT_INDEX]?.ProductId.ToString();
            cloudPreferences.PYProductSubscriptionId = result.ProductSubscriptionId.ToString();
            cloudPreferences.PYProductLicenseId = result.ProductInstances?[PRIMARY_PRODUCT_INDEX]?.ProductLicenses?[PRIMARY_LICENSE_INDEX]?.ProductId.ToString();
            cloudPreferences.Save();
        }
    }
}
