/*
 * Wraps generated REST clients for account, business, user, product-instance and
 * product-subscription operations in async methods. Each method returns a result object and does
 * not throw for API errors. A method builds a request body from the caller's interfaces, creates a
 * client on the shared Configuration, installs LastHeaderExceptionFactory, and runs the request
 * through CallClientWithRetry. That helper repeats the request on 202, 420/429, 502–504 and HTTP
 * transport failures. The final status becomes a BridgeResult through ConvertBridgeResult, and any
 * ApiException, direct or inside an AggregateException, becomes error fields through
 * ProcessApiException. LastResponseHeader and LastBridgeResult live on the instance, so they
 * reflect whichever call finished last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.ConnectedBridge.Api;
using Sage.ConnectedBridge.Client;
using Sage.ConnectedBridge.Model;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Extensions;
using System.Net.Http;

namespace Sage.ConnectedBridge.API
{
    /// <summary>
    /// Every public async method follows the same shape. It clears LastResponseHeader, calls
    /// through the retry helper, reads the correlation id, copies success data only for the
    /// expected status, and maps the status. Write operations also send a fresh idempotency key. A
    /// failure that carries no ApiException is rethrown; every other outcome comes back as a result
    /// whose BridgeResult the caller must check.
    /// </summary>
    public class ConnectedBridgeAPI
    {
       
        /// <summary>
        /// Upper bound on counted failures in CallClientWithRetry: the loop stops once the trial
        /// counter reaches 5. Responses with status 202 never add to the counter.
        /// </summary>
        private const int MAX_RETRIES = 5;
        /// <summary>
        /// Base of the exponential back-off: the wait before a repeated attempt is 500 ×
        /// 2^(trial−1) ms. After the first to fourth counted failures this gives 500, 1000, 2000
        /// and 4000 ms.
        /// </summary>
        private const int RETRY_DELAY_MILLISECONDS = 500;
        /// <summary>
        /// Read on 202, 420 and 429 responses, and parsed as a whole number of seconds to wait
        /// before the next attempt.
        /// </summary>
        private const string RETRY_AFTER_HEADER = "Retry-After";
        /// <summary>
        /// Header key looked up by GetCorrelationId, both in successful response headers and in the
        /// headers captured when an error was raised.
        /// </summary>
        private const string CORRELATION_ID_KEY = "X-Correlation-Id";


        /// <summary>
        /// Configuration
        /// </summary>
        private Configuration Configuration { get; } = new Configuration();

        /// <summary>
        /// API to access the cloud bridge
        /// </summary>
        /// <param name="token"></param>
        /// <param name="basePath"></param>
        public ConnectedBridgeAPI(string token, string basePath = "https://api.sandbox.example/")
        {
            // Each method creates a new client object from this same Configuration, so every
            // operation uses the token and base path set here.
            Configuration.AccessToken = token;
            Configuration.BasePath = basePath;
        }

        /// <summary>
        /// Access token
        /// </summary>
        public string AccessToken
        {
            get
            {
                // Read-only; in this class the token is only assigned by the constructor.
                return Configuration.AccessToken;
            }
        }

        /// <summary>
        /// Client URL
        /// </summary>
        public string BasePath
        {
            get
            {
                return Configuration.BasePath;
            }
        }

        /// <summary>
        /// Assigned as a side effect inside ConvertBridgeResult, so it holds the mapping of the
        /// most recently converted status, success or error, from any method on this instance.
        /// </summary>
        public BridgeResult LastBridgeResult { get; protected set; }

        /// <summary>
        /// Client Result header
        /// </summary>
        private IDictionary<string, string> LastResponseHeader { get; set; }

        /// <summary>
        /// Installed as ExceptionFactory on every client created here. It snapshots the failing
        /// response's headers into LastResponseHeader before delegating to the configuration's
        /// default factory. ProcessApiException later reads that snapshot to find the correlation
        /// id of a response the calling method never receives directly.
        /// </summary>
        private Exception LastHeaderExceptionFactory(String methodName, IRestResponse response)
        {
            // Flattens each header into one string keyed by its name, replacing any earlier
            // snapshot held by this instance.
            LastResponseHeader = response.Headers.ToDictionary(x => x.Name, x => String.Join(",", x.Value));
            return Configuration.DefaultExceptionFactory(methodName, response);
        }

        /// <summary>
        /// Create an Account
        /// </summary>
        /// <param name="info">parameters for account creation</param>
        /// <exception cref="ApiException">Thrown when fails to make API call
        /// <ul><li>
        /// 400 - An invalid request has been received.
        /// </li><li>
        /// 401 - Authentication failure, missing, malformed or invalid credentials.
        /// </li><li>
        /// 403 - Invalid key=value pair (Schema Validation)
        /// </li><li>
        /// 409 - A request containing a resource identity has been rejected due to a clash with an existing resource.
        /// </li><li>
        /// 422 - The request is syntactically valid, but invalid in the server context.
        /// </li><li>
        /// 429 - Rate limit exceeded
        /// </li><li>
        /// 500 - An unhandled exception has occurred, please contact developer support
        /// </li></ul></exception>
        /// <returns>Result</returns>
        public async Task<ProvisionAccountResult> ProvisionAccount(IProvisionAccountInfo info)
        {
            // A fresh client per call, sharing the instance Configuration and therefore its token
            // and base path.
            AccountsApi accounts = new AccountsApi(Configuration);
            accounts.ExceptionFactory = LastHeaderExceptionFactory;

            // Generated once per method call and outside the retry lambda, so every repeated
            // attempt sends the same key for the same logical request.
            Guid idemponencyKey = Guid.NewGuid();

            // Built before the try block, so anything thrown while assembling the body reaches the
            // caller directly instead of being turned into a result.
            var body = CreateProvisionAccountBody(info);

            var result = new ProvisionAccountResult();

            try
            {
                // Cleared so that, if this call fails, ProcessApiException only sees headers
                // captured during this call and not a set left over from an earlier one.
                LastResponseHeader = null;

                // The lambda is invoked again on each attempt, so every retry issues a new HTTP
                // request carrying the same body and idempotency key.
                var response = await CallClientWithRetry<ApiResponse<V4ProvisionAccountResponseModel>, V4ProvisionAccountResponseModel>(
                    async () =>
                    {
                        return await accounts.V4ProvisionAccountAsyncWithHttpInfo(idemponencyKey.ToString(), body);
                    });

                // Read before the status check so that non-201 responses handed back by the retry
                // helper, such as a final 503, still carry their correlation id.
                result.CorrelationId = GetCorrelationId(response.Headers);

                // Only 201 fills in the identifiers; any other returned status leaves them at
                // their defaults and is reported solely through BridgeResult.
                if (response.StatusCode == 201)
                {
                    // Created only on success, so callers see a null list for every other outcome.
                    result.ProductInstances = new List<V4ProductInstanceInfo>();

                    result.UserId = response.Data.UserId;
                    result.AccountId = response.Data.AccountId;
                    result.BusinessId = response.Data.BusinessId;
                    result.ProductSubscriptionId = response.Data.ProductSubscriptionId;
                    // The company id, organisation id and signing key are copied from the nested
                    // service-fabric auth block of the response.
                    result.Auth = new AuthIds()
                    {
                        CompanyId = response.Data.ServiceFabric.Auth.CompanyId,
                        OrganisationId = response.Data.ServiceFabric.Auth.OrganisationId,
                        SigningKey = response.Data.ServiceFabric.Auth.SigningKey
                    };

                    // The drive block is optional in the response; when it is absent
                    // DatasetIdentifier stays unset.
                    if (response.Data.Drive != null)
                    {
                        result.DatasetIdentifier = response.Data.Drive.DatasetIdentifier;
                    }

                    // Each returned product instance becomes a V4ProductInstanceInfo, with its
                    // licences copied in the order the response lists them.
                    foreach (var instance in response.Data.ProductInstances)
                    {
                        var productInstance = new V4ProductInstanceInfo();

                        productInstance.ProductCode = instance.ProductCode.ToString();
                        productInstance.ProductId = instance.Id;
                        productInstance.TenantId = instance.TenantId;
                        productInstance.ProductLicenses = new List<IProductLicenseInfo>();

                        foreach (var licence in instance.ProductLicences)
                        {
                            var productLicense = new ProductLicenseInfo();

                            productLicense.ProductId = licence.Id;
                            productLicense.ProductLicenseType = licence.ProductLicenseType;

                            // An absent expiry leaves the licence's Expires at its default value
                            // rather than copying anything.
                            if (licence.Expires.HasValue)
                            {
                                productLicense.Expires = licence.Expires.Value;
                            }

                            productInstance.ProductLicenses.Add(productLicense);
                        }

                        result.ProductInstances.Add(productInstance);
                    }
                }

                // Besides setting the result, this updates LastBridgeResult.
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                // The retry helper can rethrow an AggregateException it caught. Every ApiException
                // inside it is applied to the result in turn, so when there are several, the last
                // one's values remain.
                bool processed = false;
                
                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }
                if (!processed)
                {
                    // No ApiException was found inside, so the original exception is rethrown
                    // unchanged and the method does not return a result.
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                // An ApiException raised directly, without wrapping, is converted the same way,
                // and the method still returns a result.
                ProcessApiException(clientEx, result);
            }

            // Returned for success, for a non-success status and for handled API errors alike;
            // callers tell them apart through BridgeResult and ErrorCode.
            return result;
        }

        /// <summary>
        /// Removes a user's link to a business. No body comes back, so the result carries only
        /// CorrelationId, BridgeResult and, on an API error, the error fields.
        /// </summary>
        public async Task<Result> UnlinkBusinessUser(Guid businessId, Guid userId)
        {
            BusinessesApi businesses = new BusinessesApi(Configuration);
            businesses.ExceptionFactory = LastHeaderExceptionFactory;

            // Same key on every retry of this one unlink request; a new call to this method gets a
            // new key.
            Guid idemponencyKey = Guid.NewGuid();

            var result = new Result();

            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<Object>, Object>(
                    () =>
                    {
                        // The cast types the task as Task<ApiResponse<Object>> to match the T that
                        // CallClientWithRetry is instantiated with.
                        return (Task<ApiResponse<Object>>)businesses.V1BusinessesUnlinkUserAsyncWithHttpInfo(
                            businessId.ToString(), userId.ToString(), idemponencyKey.ToString());
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                switch (response.StatusCode)
                {
                    case 204:
                        // no response body defined - no success state data to report
                        break;
                    default:
                        // treated as warning to ignore - response status and contents should be inspected and if appropriate raised via message
                        break;
                }
                // For example, 204 maps to Success, while a 503 still returned after retries are
                // used up maps to ServerUnavailable.
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;
                
                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }
                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }

            return result;
        }

        /// <summary>
        /// Sends updated business details. CreateUpdateBusinessBody leaves the address out of the
        /// body when none of the six address fields is set.
        /// </summary>
        public async Task<Result> UpdateBusiness(Guid businessId, IUpdateBusinessInfo info)
        {
            BusinessesApi businesses = new BusinessesApi(Configuration);
            businesses.ExceptionFactory = LastHeaderExceptionFactory;

            Guid idemponencyKey = Guid.NewGuid();

            // Built outside the try block, so an exception from the body builder propagates to the
            // caller.
            var body = CreateUpdateBusinessBody(info);

            var result = new Result();

            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<Object>, Object>(
                    () =>
                    {
                        return (Task<ApiResponse<Object>>)businesses.V1BusinessesUpdateAsyncWithHttpInfo(
                            businessId.ToString(), body, idemponencyKey.ToString());
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                switch (response.StatusCode)
                {
                    case 204:
                        // no response body defined - no success state data to report
                        break;
                    default:
                        // treated as warning to ignore - response status and contents should be inspected and if appropriate raised via message
                        break;
                }

                // The switch above sets nothing, so this mapping is the only status information
                // the caller gets.
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;

                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }

                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }

            return result;
        }

        /// <summary>
        /// Replaces the user's roles on a business; the body built below carries only the roles
        /// list.
        /// </summary>
        public async Task<Result> UpdateBusinessUser(Guid businessId, Guid userId, IUpdateBusinessUserInfo info)
        {
            BusinessesApi businesses = new BusinessesApi(Configuration);
            businesses.ExceptionFactory = LastHeaderExceptionFactory;

            Guid idemponencyKey = Guid.NewGuid();

            // The body holds nothing but info.Roles.
            var body = CreateUpdateBusinessUserBody(info);

            var result = new Result();

            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<Object>, Object>(
                    () =>
                    {
                        return (Task<ApiResponse<Object>>)businesses.V1BusinessesUpdateUserAsyncWithHttpInfo(
                            businessId.ToString(), userId.ToString(), body, idemponencyKey.ToString());
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                switch (response.StatusCode)
                {
                    case 204:
                        // no response body defined - no success state data to report
                        break;
                    default:
                        // treated as warning to ignore - response status and contents should be inspected and if appropriate raised via message
                        break;
                }

                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;

                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }

                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }

            return result;
        }

        /// <summary>
        /// Identifies the link by account, product instance and user. The three ids are sent as
        /// strings in that order, with the idempotency key last.
        /// </summary>
        public async Task<Result> UnlinkProductInstanceUser(Guid accountId, Guid productInstanceId, Guid userId)
        {
            ProductInstancesApi productInstances = new ProductInstancesApi(Configuration);
            productInstances.ExceptionFactory = LastHeaderExceptionFactory;

            Guid idemponencyKey = Guid.NewGuid();

            var result = new Result();

            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<object>, Object>(
                    () =>
                    {
                        // The cast again matches the task to the Object-typed response expected by
                        // the retry helper.
                        return (Task<ApiResponse<Object>>)productInstances.V1ProductInstanceUnlinkUserAsyncWithHttpInfo(
                            accountId.ToString(), productInstanceId.ToString(), userId.ToString(), idemponencyKey.ToString());
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                switch (response.StatusCode)
                {
                    case 204:
                        // no response body defined - no success state data to report
                        break;
                    default:
                        // treated as warning to ignore - response status and contents should be inspected and if appropriate raised via message
                        break;
                }

                // Maps whatever status the retry helper finally returned, including any it gave
                // back without raising.
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;

                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }

                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }

            return result;
        }

        /// <summary>
        /// Removes a business from a product instance; as with the other unlink calls, only status,
        /// correlation id and error fields are reported.
        /// </summary>
        public async Task<Result> UnlinkProductInstanceBusiness(Guid productInstanceId, Guid businessId)
        {
            ProductInstancesApi productInstances = new ProductInstancesApi(Configuration);
            productInstances.ExceptionFactory = LastHeaderExceptionFactory;

            Guid idemponencyKey = Guid.NewGuid();

            var result = new Result();

            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<Object>, Object>(
                    () =>
                    {
                        // Product instance id first, then business id, then the idempotency key.
                        return (Task<ApiResponse<Object>>)productInstances.V1ProductInstanceUnlinkBusinessAsyncWithHttpInfo(
                            productInstanceId.ToString(), businessId.ToString(), idemponencyKey.ToString());
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                switch (response.StatusCode)
                {
                    case 204:
                        // no response body defined - no success state data to report
                        break;
                    default:
                        // treated as warning to ignore - response status and contents should be inspected and if appropriate raised via message
                        break;
                }

                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;

                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }

                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }

            return result;
        }

        /// <summary>
        /// Provision a new user
        /// Provisions a new user if using the deprecated create account endpoint with an email address that is associated with an
        /// existing user this endpoint will attempt to provision the user for your account and all other accounts which
        /// they are a member of.   Where an email address is associated with an existing user but which is not shared by the
        /// user (for example because it is associated with your account but not shared or is associated with another account
        /// and not shared) the provisioning will fail.
        /// </summary>
        /// <param name="info">parameters for account creation</param>
        /// <exception cref="ApiException">Thrown when fails to make API call
        /// <ul><li>
        /// 400 - An invalid request has been received.
        /// </li><li>
        /// 401 - Authentication failure, missing, malformed or invalid credentials.
        /// </li><li>
        /// 403 - Invalid key=value pair (Schema Validation)
        /// </li><li>
        /// 409 - A request containing a resource identity has been rejected due to a clash with an existing resource.
        /// </li><li>
        /// 422 - The request is syntactically valid, but invalid in the server context.
        /// </li><li>
        /// 429 - Rate limit exceeded
        /// </li><li>
        /// 500 - An unhandled exception has occurred, please contact developer support
        /// </li></ul></exception>
        public async Task<ProvisionUserResult> ProvisionUser(IProvisionUserInfo info)
        {
            // Uses the users client; success data is limited to two identifiers.
            UsersApi users = new UsersApi(Configuration);
            users.ExceptionFactory = LastHeaderExceptionFactory;

            Guid idemponencyKey = Guid.NewGuid();

            // info.User and info.ProductInstance are both dereferenced while building this body,
            // so they must be set.
            var body = CreateProvisionUserBody(info);

            var result = new ProvisionUserResult();

            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<ResponseModel1>, ResponseModel1>(
                    async () =>
                    {
                        return await users.V1ProvisionUserAsyncWithHttpInfo(body, idemponencyKey.ToString());
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                // Only 201 copies UserId and DriveUserId; any other returned status leaves both
                // unset.
                if (response.StatusCode == 201)
                {
                    result.UserId = response.Data.UserId;
                    result.DriveUserId = response.Data.DriveUserId;
                }
                // Mapped whether or not the status was 201, so a 200 or 204 would also read as
                // Success, just without the ids.
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;
                
                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }
                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }

            return result;
        }


        /// <summary>
        /// Replaces the licences of a product subscription. Unlike the other calls, the ids go to
        /// the client as Guid values and the idempotency key is passed first.
        /// </summary>
        public async Task<Result> UpdateProductSubscriptionLicenses(Guid accountId, Guid productSubscriptionId, IList<IUpdateProductSubscriptionLicensesInfo> info)
        {
            ProductSubscriptionsApi productSubscription = new ProductSubscriptionsApi(Configuration);
            productSubscription.ExceptionFactory = LastHeaderExceptionFactory;

            Guid idemponencyKey = Guid.NewGuid();

            var result = new Result();

            // info must be non-null; the builder enumerates it before any request is made, and
            // each entry becomes one request item.
            var body = CreateUpdateProductSubscriptionLicensesBody(info);

            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<Object>, Object>(
                    () =>
                    {
                        // The argument order here is key, account id, subscription id, body.
                        return (Task<ApiResponse<Object>>)productSubscription.V1UpdateProductSubscriptionLicensesAsyncWithHttpInfo(
                            idemponencyKey.ToString(), accountId, productSubscriptionId, body);
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                switch (response.StatusCode)
                {
                    case 204:
                        // no response body defined - no success state data to report
                        break;
                    default:
                        // treated as warning to ignore - response status and contents should be inspected and if appropriate raised via message
                        break;
                }

                // With no body in the reply, the mapped status is the only indication of whether
                // the licences were updated.
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;

                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }

                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }

            return result;
        }

        /// <summary>
        /// Get a user by email
        /// This endpoint can be used to return user details for a given user identified by email address.  Where the email is
        /// not associated with a user an empty record will be returned.
        /// </summary>
        /// <param name="email">Email parameter to filter</param>
        /// <exception cref="ApiException">Thrown when fails to make API call
        /// <ul><li>
        /// 401 - Authentication failure, missing, malformed or invalid credentials.
        /// </li><li>
        /// 429 - Rate limit exceeded
        /// </li><li>
        /// 500 - An unhandled exception has occurred, please contact developer support
        /// </li></ul></exception>
        /// <returns>UserResult</returns>
        public async Task<UserResult> GetUser(string email)
        {
            // A read-only lookup, so unlike the write operations no idempotency key is created.
            UsersApi users = new UsersApi(Configuration);
            users.ExceptionFactory = LastHeaderExceptionFactory;

            var result = new UserResult();
            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<List<InlineResponse2003>>, List<InlineResponse2003>>(
                    async () =>
                    {
                        // Only the email filter is supplied; the other three query parameters are
                        // passed as null.
                        return await users.GetV1UsersAsyncWithHttpInfo(email, null, null, null);
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                // A 200 with an empty list still maps to Success, leaving Id and the names unset,
                // which is how an unknown email shows up. When several users come back, only the
                // first is used.
                if (response.StatusCode == 200 && response.Data.Any())
                {
                    var user = response.Data.First();

                    result.Id = user.Id;
                    result.FirstName = user.FirstName;
                    result.LastName = user.LastName;
                    result.Email = user.Email;
                }
                // Mapped after the optional copy, so an empty lookup and a found user both report
                // Success.
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;

                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }

                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }
            return result;
        }

        /// <summary>
        /// Looks up the account owner by back-office source and id. Only email and names are
        /// copied; Id stays unset.
        /// </summary>
        public async Task<UserResult> GetAccountOwnerByBackOffice(string backOfficeSource, string backOfficeId)
        {
            AccountsApi accounts = new AccountsApi(Configuration);
            accounts.ExceptionFactory = LastHeaderExceptionFactory;

            var result = new UserResult();
            try
            {
                LastResponseHeader = null;

                // Read-only lookup with no idempotency key, retried under the same rules as the
                // other calls.
                var response = await CallClientWithRetry<ApiResponse<V1GetAccountOwnerResponseModel>, V1GetAccountOwnerResponseModel>(
                    async () =>
                    {
                        return await accounts.V1GetAccountOwnerByBackOfficeAsyncWithHttpInfo(backOfficeSource, backOfficeId);
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                // Only 200 copies the owner's details; any other returned status leaves them
                // unset.
                if (response.StatusCode == 200)
                {
                    var user = response.Data;
                    result.Email = user.Email;
                    result.FirstName = user.FirstName;
                    result.LastName = user.LastName;
                }
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                // Same handling as the inline loops in the other methods, done through the shared
                // FindAndProcessApiException helper.
                if (!FindAndProcessApiException(agEx, result))
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                // Direct ApiExceptions are converted to error fields on the returned result.
                ProcessApiException(clientEx, result);
            }

            return result;
        }

        /// <summary>
        /// Assembles the V4 provision request from independent sub-builders. The licence sits at
        /// the top level of the request, built from fields on info.ServiceFabric, whereas the V3
        /// body nests it inside the service-fabric object.
        /// </summary>
        private V4ProvisionAccountRequestModel CreateProvisionAccountBody(IProvisionAccountInfo info)
        {
            V4ProvisionAccountServiceFabric serviceFabric = CreateServiceFabricInfo(info.ServiceFabric);
            // Application, version, provider and licence data are read straight from
            // info.ServiceFabric, which must therefore be set.
            V4ProvisionAccountLicence licence = new V4ProvisionAccountLicence(info.ServiceFabric.Application, info.ServiceFabric.Version, info.ServiceFabric.Provider, info.ServiceFabric.LicenseData);
            V4ProvisionAccountUser user = CreateUserInfo(info.User);
            V4ProvisionAccountAccount account = CreateAccountInfo(info.Account);
            V3ProvisionAccountProductSubscription productSubscription = CreateProductSubscriptionInfo(info.ProductSubscription);
            List<V4ProvisionAccountProductLicences> productLicences = CreateProductLicensesInfo(info.ProductLicenses);
            V4ProvisionAccountBusiness business = CreateBusinessInfo(info.Business, info.ProductInstance);
            // May be null: CreateDriveInfo returns null when no drive info is supplied, and the
            // request is then built without a drive block.
            V4ProvisionAccountDrive drive = CreateDriveInfo(info.SageDrive);


            // Argument order follows the V4 request constructor: service fabric, licence, user,
            // account, subscription, licences, business, drive.
            return new V4ProvisionAccountRequestModel(serviceFabric, licence, user, account, productSubscription, productLicences, business, drive);
        }

        /// <summary>
        /// Only the auth part goes into the V4 service-fabric block; the licence is built
        /// separately by the caller.
        /// </summary>
        private V4ProvisionAccountServiceFabric CreateServiceFabricInfo(IServiceFabricInfo info)
        {
            // Arguments are organisation id, company id and country code, in that order.
            var auth = new V1ProvisionAccountServiceFabricAuth(info.AuthOrganizationId, info.AuthCompanyId, info.AuthCountryCode);

            return new V4ProvisionAccountServiceFabric(auth);
        }
        private V4ProvisionAccountDrive CreateDriveInfo(ISageDriveInfo info)
        {
            // Optional input: a missing drive description yields no drive block rather than an
            // error.
            if (info == null)
            {
                return null;
            }

            // Child scopes are converted first; a null Children list becomes an empty list.
            var children = CreateDriveChildrenInfo(info.Children);

            // Properties are sent as a JSON string rather than an object; Json.NET turns a null
            // Properties into the text "null".
            var properties = JsonConvert.SerializeObject(info.Properties);

            return new V4ProvisionAccountDrive(info.DatasetIdentifier, info.Scopes, properties, info.Region, info.AuthorizationToken, children);
        }

        /// <summary>
        /// Returns an empty list, never null, when there are no children. Each child's Scopes is
        /// copied into a new list, so it must not be null.
        /// </summary>
        private List<V1ProvisionAccountDriveChildren> CreateDriveChildrenInfo(IList<IDriveChildScope> info)
        {
            var driveChildren = new List<V1ProvisionAccountDriveChildren>();
            if (info != null)
            {
                foreach (var child in info)
                {
                    var scopes = new List<string>(child.Scopes);
                    driveChildren.Add(new V1ProvisionAccountDriveChildren(child.Root, scopes));
                }
            }
            return driveChildren;
        }

        /// <summary>
        /// Direct field-for-field mapping of the caller's user info into the V4 user model.
        /// </summary>
        private V4ProvisionAccountUser CreateUserInfo(IUserInfo info)
        {
            return new V4ProvisionAccountUser(info.Email, info.FirstName, info.LastName, info.Initials, info.Locale, info.ExternalId, info.ExternalSource);
        }
        /// <summary>
        /// Only the external id and source describe the account in the request.
        /// </summary>
        private V4ProvisionAccountAccount CreateAccountInfo(IAccountInfo info)
        {
            return new V4ProvisionAccountAccount(info.ExternalId, info.ExternalSource);
        }
        /// <summary>
        /// Copies the managing account, subscription id, origin and back-office identifiers
        /// unchanged.
        /// </summary>
        private V3ProvisionAccountProductSubscription CreateProductSubscriptionInfo(IProductSubscriptionInfo info)
        {
            return new V3ProvisionAccountProductSubscription(info.ManagingAccountId, info.SubscriptionId, info.Origin, info.BackOfficeId, info.BackOfficeSource);
        }
        /// <summary>
        /// info must be non-null; licences are converted one for one and keep their order.
        /// </summary>
        private List<V4ProvisionAccountProductLicences> CreateProductLicensesInfo(IList<IProductLicenseInfo> info)
        {
            var productLicences = new List<V4ProvisionAccountProductLicences>();

            foreach (var licence in info)
            {
                productLicences.Add(new V4ProvisionAccountProductLicences(licence.Product, licence.ProductLicenseType, licence.Expires));
            }

            return productLicences;
        }

        /// <summary>
        /// Always builds an address tagged "main", even when every address field is null, so the
        /// provision request always contains an address object.
        /// </summary>
        private V4ProvisionAccountBusiness CreateBusinessInfo(IBusinessInfo info, IProductInstanceInfo productInfo)
        {
            var address = new V1ProvisionAccountBusinessBusinessAddress("main", info.Line1, info.Line2, info.City, info.CountyStateProvince, info.PostalCode, info.Country);

            return new V4ProvisionAccountBusiness(info.Id, info.Name, info.ExternalId, info.ExternalSource, info.Telephone, info.Mobile,
                info.Website, info.RegisteredLocation, info.RegistrationNumber, info.TaxNumber, info.RegisteredCountry, address);
        }

        /// <summary>
        /// The product instance here comes from the provision-user info itself, not from an account
        /// request.
        /// </summary>
        private RequestModel4 CreateProvisionUserBody(IProvisionUserInfo info)
        {
            var productInstance = new ProvisionAccountRequestV3BusinessProductInstance(info.ProductInstance.Name, info.ProductInstance.ProductCode, info.ProductInstance.PrimaryProductCode);

            // User fields are flattened into the request alongside roles and the target business
            // id.
            return new RequestModel4(info.User.Email, info.User.FirstName, info.User.LastName, info.User.Initials, info.User.Locale,
                info.User.ExternalId, info.User.ExternalSource, info.Roles, info.BusinessId, productInstance);
        }

        private RequestModel3 CreateUpdateBusinessBody(IUpdateBusinessInfo info)
        {
            // Stays null unless at least one address field is supplied, in which case the address
            // is omitted from the body.
            ProvisionAccountRequestV3BusinessBusinessAddress businessAddress = null;

            // add an address if something has been specified
            if ((info.Line1 != null) || (info.Line2 != null) || (info.City != null) || (info.CountyStateProvince != null) || (info.PostalCode != null) || (info.Country != null))
            {
                // For example, with only City set, the address is sent with City filled and the
                // other five fields null.
                businessAddress = new ProvisionAccountRequestV3BusinessBusinessAddress("main", info.Line1, info.Line2, info.City, info.CountyStateProvince, info.PostalCode, info.Country);
            }

            // Non-address fields are passed through as given, nulls included.
            return new RequestModel3(info.Name, info.Telephone, info.Mobile, info.Website, info.RegisteredLocation,
                info.RegistrationNumber, info.TaxNumber, info.RegisteredCountry, businessAddress);
        }

        private RequestModel1 CreateUpdateBusinessUserBody(IUpdateBusinessUserInfo info)
        {
            // The update-user body carries roles only; no other user fields can be changed through
            // this call.
            return new RequestModel1(info.Roles);
        }

        /// <summary>
        /// One request item per entry, in the given order; an empty list produces an empty body.
        /// </summary>
        private List<RequestmodelV19Inner> CreateUpdateProductSubscriptionLicensesBody(IList<IUpdateProductSubscriptionLicensesInfo> info)
        {
            var body = new List<RequestmodelV19Inner>();

            foreach (var sub in info)
            {
                body.Add(new RequestmodelV19Inner(sub.ProductSubscriptionId, sub.ProductCode, sub.ProductLicenseType, sub.Expires));
            }

            return body;
        }

        /// <summary>
        /// Copies the parsed error body onto the result. ErrorDetails is always replaced by a new
        /// list, empty when the response has no details, so details from an earlier error are never
        /// kept.
        /// </summary>
        private void ConvertErrorResponse(ErrorResponse data, Result result)
        {
            result.ErrorCode = data.Code;
            result.ErrorDetails = new List<ErrorDetail>();

            if (data.Details != null)
            {
                // Copy iteratively 
                foreach (var modelDetail in data.Details)
                {
                    // Each detail keeps only its code and field name.
                    var detail = new ErrorDetail() { Code = modelDetail.Code, Field = modelDetail.Field };
                    result.ErrorDetails.Add(detail);
                }
            }
        }

        /// <summary>
        /// Maps an HTTP status to a BridgeResult. 420 is grouped with 429, and 502–504 all become
        /// ServerUnavailable; for example 201 gives Success and 418 gives Unknown.
        /// </summary>
        private BridgeResult ConvertBridgeResult(int statusCode)
        {
            var result = BridgeResult.Unknown;
            switch (statusCode)
            {
                case 0:             // Local client timeout
                    result = BridgeResult.Timeout;
                    break;
                case 200:
                case 201:
                case 204:
                    result = BridgeResult.Success;
                    break;

                case 400:
                    result = BridgeResult.BadRequest;
                    break;

                case 401:
                    result = BridgeResult.Unauthorized;
                    break;

                case 403:
                    result = BridgeResult.Forbidden;
                    break;

                case 404:
                    result = BridgeResult.NotFound;
                    break;

                case 408:
                    result = BridgeResult.RequestTimeout;
                    break;

                case 409:
                    result = BridgeResult.Conflict;
                    break;

                case 422:
                    result = BridgeResult.NotProcessable;
                    break;

                case 420:
                case 429:
                    result = BridgeResult.TooManyRequests;
                    break;

                case 500:
                    result = BridgeResult.InternalServerError;
                    break;

                case 502:
                case 503:
                case 504:
                    result = BridgeResult.ServerUnavailable;
                    break;

                default:
                    result = BridgeResult.Unknown;
                    break;
            }

            // Every conversion, from a response or from an exception, also updates the
            // instance-level LastBridgeResult.
            LastBridgeResult = result;

            return result;
        }

        /// <summary>
        /// Runs method repeatedly until it gives a non-retryable outcome or the trial counter
        /// reaches MAX_RETRIES. Status 202 repeats without counting; 420/429 wait Retry-After and
        /// count; 502–504 count and back off; HTTP transport failures count and retry. TT is used
        /// only to constrain T to an ApiResponse.
        /// </summary>
        private static async Task<T> CallClientWithRetry<T, TT>(Func<Task<T>> method)
        where T : ApiResponse<TT>
        {
            bool first = true;
            bool doRetry = true;
            Exception lastException = null;
            T response = null;

            var trial = 0;
            do
            {
                // The first attempt runs at once; every later one waits the exponential back-off
                // first.
                if (first)
                {
                    first = false;
                }
                else
                {
                    // For example, after one 503 the trial is 1 and the wait is 500 ms; after a
                    // second it is 2 and the wait is 1000 ms. After a 202 with trial still 0 the
                    // factor is 2^−1, giving 250 ms on top of the Retry-After wait.
                    await Task.Delay(Convert.ToInt32(RETRY_DELAY_MILLISECONDS * Math.Pow(2, trial - 1)));
                }
                try
                {
                    response = await method();
                    // A success after an earlier failed attempt clears that exception, so only the
                    // final attempt decides whether anything is thrown.
                    lastException = null;

                    switch (response.StatusCode)
                    {
                        // Accepted - background processing, wait at least the advised time before retrying, and don't increase trial count
                        case 202:
                            // Defaults to one second when the header is missing.
                            int delay = 1;

                            if (response.Headers.TryGetValue(RETRY_AFTER_HEADER, out string delayString))
                            {
                                // A value that isn't a plain integer makes TryParse set delay to
                                // 0, leaving only the back-off at the top of the loop.
                                int.TryParse(delayString, out delay);
                            }

                            // For example, Retry-After "3" waits 3000 ms before the next attempt.
                            await Task.Delay(delay * 1000);
                            doRetry = true;
                            break;

                        // Rate limited - wait for the advised time before retrying, and increase the trial count as service can't cope with current level of demand
                        case 420:
                        case 429:
                            // Same one-second default as for 202 when no Retry-After header is
                            // present.
                            int retryDelay = 1;
                            if (response.Headers.TryGetValue(RETRY_AFTER_HEADER, out string retryString))
                            {
                                int.TryParse(retryString, out retryDelay);
                            }

                            await Task.Delay(retryDelay * 1000);
                            // Counts toward MAX_RETRIES, and the next iteration also waits the
                            // back-off. A 429 with Retry-After 2 on the first attempt therefore
                            // waits 2000 ms and then 500 ms.
                            trial++;
                            doRetry = true;
                            break;

                        // Service unavailable - wait for the specified exponentially increasing delay before retrying, and increase the trial count as service isn't available
                        case 502:
                        case 503:
                        case 504:
                            // No extra wait here; the back-off at the top of the next iteration is
                            // the only delay.
                            trial++;
                            doRetry = true;
                            break;

                        // Other - exit loop
                        default:
                            // Any other status ends the loop, including error statuses the client
                            // returned instead of raising, and the response is returned as is.
                            doRetry = false;
                            break;
                    }

                    // In a do-while loop, continue jumps straight to the condition, so the doRetry
                    // and trial values set above decide at once whether to go round again.
                    continue;
                }
                catch (HttpRequestException reqEx)
                {
                    // A transport-level failure is counted and retried. If the limit is reached,
                    // this exception is the one thrown after the loop.
                    lastException = reqEx;
                    trial++;
                    doRetry = true;
                }
                catch (AggregateException agEx)
                {
                    // Retried only if at least one inner exception is an HttpRequestException;
                    // otherwise the loop stops and the AggregateException is rethrown to callers,
                    // which search it for an ApiException.
                    doRetry = false;
                    lastException = agEx;

                    foreach (var exception in agEx.InnerExceptions)
                    {
                        if (!doRetry)
                        {
                            if (exception is HttpRequestException)
                            {
                                doRetry = true;
                            }
                        }
                    }
                    // Counted whether or not another attempt follows.
                    trial++;
                    continue;
                }
                catch (Exception ex)
                {
                    // Any other exception ends the loop at once and is rethrown below. This
                    // includes an ApiException raised directly by the client.
                    lastException = ex;
                    doRetry = false;
                }
            } while ((trial < MAX_RETRIES) && doRetry);

            // If the last attempt threw, that exception propagates. Otherwise the last response is
            // returned, which may still carry a 429 or 5xx status when the retries ran out.
            if (lastException != null)
            {
                throw lastException;
            }

            return response;
        }
        /// <summary>
        /// Returns true when at least one ApiException was found. Each one found is applied to the
        /// result, so with several the last one's values remain.
        /// </summary>
        private bool FindAndProcessApiException(AggregateException agEx, Result result)
        {
            bool processed = false;

            foreach (var innerEx in agEx.InnerExceptions)
            {
                if (innerEx is ApiException clientEx)
                {
                    ProcessApiException(clientEx, result);
                    processed = true;
                }
            }

            return processed;
        }

        /// <summary>
        /// Fills error fields only for 400, 401, 403, 404 and 422, whose bodies are parsed as
        /// ErrorResponse. Every status still sets CorrelationId and BridgeResult.
        /// </summary>
        private void ProcessApiException(ApiException apiEx, Result result)
        {
            switch (apiEx.ErrorCode)
            {
                // Error responses that carry an error body
                case 400:
                case 401:
                case 403:
                case 404:
                case 422:
                    try
                    {
                        // If the content can't be parsed, or parses to null, the exception is
                        // absorbed below and only CorrelationId and BridgeResult get filled.
                        ErrorResponse data = JsonConvert.DeserializeObject<ErrorResponse>(apiEx.ErrorContent);
                        ConvertErrorResponse(data, result);
                    }
                    catch (Exception)
                    {
                    }
                    break;

                default:
                    break;
            }

            // Uses the headers captured by LastHeaderExceptionFactory during this call; if none
            // were captured, LastResponseHeader is still null and the id stays null.
            result.CorrelationId = GetCorrelationId(LastResponseHeader);
            // For example, ErrorCode 409 gives Conflict with no ErrorCode or ErrorDetails, because
            // 409 is not among the statuses whose body is parsed.
            result.BridgeResult = ConvertBridgeResult(apiEx.ErrorCode);
        }

        /// <summary>
        /// Tolerates a missing header set: null headers or an absent key both give null.
        /// </summary>
        private string GetCorrelationId(IDictionary<string, string> headers)
        {
            string correlationId = null;

            if (headers != null && headers.TryGetValue(CORRELATION_ID_KEY, out correlationId))
            {
                return correlationId;
            }

            return null;
        }

        /** V3 Endpoint***/

        public async Task<ProvisionAccountResult> V3ProvisionAccount(IProvisionAccountInfo info)
        {
            // Provisions through the V3 endpoint with the same error handling as the V4 method.
            // Success data has a single tenant id and product instance id instead of a list of
            // product instances.
            AccountsApi accounts = new AccountsApi(Configuration);
            accounts.ExceptionFactory = LastHeaderExceptionFactory;

            // One key per provisioning call, shared by all retry attempts.
            Guid idemponencyKey = Guid.NewGuid();

            // Built before the try block, so a builder exception reaches the caller directly.
            var body = CreateProvisionAccountBodyForV3(info);

            var result = new ProvisionAccountResult();

            try
            {
                LastResponseHeader = null;

                var response = await CallClientWithRetry<ApiResponse<V3ProvisionAccountResponseModel>, V3ProvisionAccountResponseModel>(
                    async () =>
                    {
                        return await accounts.V3ProvisionAccountAsyncWithHttpInfo(idemponencyKey.ToString(), body);
                    });

                result.CorrelationId = GetCorrelationId(response.Headers);

                // Only 201 fills in the identifiers; other returned statuses leave them unset.
                if (response.StatusCode == 201)
                {
                    result.UserId = response.Data.UserId;
                    result.AccountId = response.Data.AccountId;
                    result.BusinessId = response.Data.BusinessId;
                    result.ProductSubscriptionId = response.Data.ProductSubscriptionId;

                    // V3 responses describe one tenant and one product instance, copied as scalar
                    // ids.
                    result.TenantId = response.Data.TenantId;
                    result.ProductinstanceId = response.Data.ProductInstanceId;
                    result.Auth = new AuthIds()
                    {
                        CompanyId = response.Data.ServiceFabric.Auth.CompanyId,
                        OrganisationId = response.Data.ServiceFabric.Auth.OrganisationId,
                        SigningKey = response.Data.ServiceFabric.Auth.SigningKey
                    };

                    // The dataset identifier is read from the drive block of the V3 response.
                    result.DatasetIdentifier = response.Data.Drive.DatasetIdentifier;
                }
                // Mapped the same way as every other call, including the update of
                // LastBridgeResult.
                result.BridgeResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException agEx)
            {
                bool processed = false;
                foreach (var innerEx in agEx.InnerExceptions)
                {
                    if (innerEx is ApiException clientEx)
                    {
                        ProcessApiException(clientEx, result);
                        processed = true;
                    }
                }
                // Rethrown unchanged when no ApiException is found in the aggregate.
                if (!processed)
                {
                    throw;
                }
            }
            catch (ApiException clientEx)
            {
                ProcessApiException(clientEx, result);
            }

            return result;
        }

        /// <summary>
        /// Unlike the V4 business, the V3 business embeds its product instance, built from
        /// productInfo. The address is again always built and tagged "main".
        /// </summary>
        private V3ProvisionAccountBusiness CreateBusinessInfoForV3(IBusinessInfo info, IProductInstanceInfo productInfo)
        {
            var address = new V1ProvisionAccountBusinessBusinessAddress("main", info.Line1, info.Line2, info.City, info.CountyStateProvince, info.PostalCode, info.Country);
            var productInstance = new V3ProvisionAccountBusinessProductInstance(productInfo.Name, productInfo.ProductCode, productInfo.PrimaryProductCode);

            return new V3ProvisionAccountBusiness(info.Name, info.ExternalId, info.ExternalSource, info.Telephone, info.Mobile,
                info.Website, info.RegisteredLocation, info.RegistrationNumber, info.TaxNumber, info.RegisteredCountry, address, productInstance);
        }

        /// <summary>
        /// Same one-for-one conversion as the V4 licence builder, into the V1 licence model; info
        /// must be non-null.
        /// </summary>
        private List<V1ProvisionAccountProductLicences> CreateProductLicensesInfoForV3(IList<IProductLicenseInfo> info)
        {
            var productLicences = new List<V1ProvisionAccountProductLicences>();

            foreach (var licence in info)
            {
                productLicences.Add(new V1ProvisionAccountProductLicences(licence.Product, licence.ProductLicenseType, licence.Expires));
            }

            return productLicences;
        }
        /// <summary>
        /// Same field mapping as the V4 subscription builder; both produce the V3 subscription
        /// model.
        /// </summary>
        private V3ProvisionAccountProductSubscription CreateProductSubscriptionInfoForV3(IProductSubscriptionInfo info)
        {
            return new V3ProvisionAccountProductSubscription(info.ManagingAccountId, info.SubscriptionId, info.Origin, info.BackOfficeId, info.BackOfficeSource);
        }
        /// <summary>
        /// Maps to the V2 account model used by the V3 request.
        /// </summary>
        private V2ProvisionAccountAccount CreateAccountInfoForV3(IAccountInfo info)
        {
            return new V2ProvisionAccountAccount(info.ExternalId, info.ExternalSource);
        }

        /// <summary>
        /// Maps to the V2 user model used by the V3 request, with the same fields as the V4 user.
        /// </summary>
        private V2ProvisionAccountUser CreateUserInfoForV3(IUserInfo info)
        {
            return new V2ProvisionAccountUser(info.Email, info.FirstName, info.LastName, info.Initials, info.Locale, info.ExternalId, info.ExternalSource);
        }


        /// <summary>
        /// Same conversion as CreateDriveChildrenInfo: null gives an empty list, and each child's
        /// scopes are copied.
        /// </summary>
        private List<V1ProvisionAccountDriveChildren> CreateDriveChildrenInfoForV3(IList<IDriveChildScope> info)
        {
            var driveChildren = new List<V1ProvisionAccountDriveChildren>();
            if (info != null)
            {
                foreach (var child in info)
                {
                    var scopes = new List<string>(child.Scopes);
                    driveChildren.Add(new V1ProvisionAccountDriveChildren(child.Root, scopes));
                }
            }
            return driveChildren;
        }

        /// <summary>
        /// Unlike CreateDriveInfo there is no null return path. info is dereferenced directly, so
        /// SageDrive must be supplied for V3 provisioning.
        /// </summary>
        private V3ProvisionAccountDrive CreateDriveInfoForV3(ISageDriveInfo info)
        {
            var children = CreateDriveChildrenInfoForV3(info.Children);

            // Properties travel as a JSON string here too.
            var properties = JsonConvert.SerializeObject(info.Properties);

            return new V3ProvisionAccountDrive(info.DatasetIdentifier, info.Scopes, properties, info.Region, info.AuthorizationToken, children);
        }

        /// <summary>
        /// In V3 the licence is nested inside the service-fabric block together with the auth ids.
        /// </summary>
        private V3ProvisionAccountServiceFabric CreateServiceFabricInfoForV3(IServiceFabricInfo info)
        {
            var licence = new V1ProvisionAccountServiceFabricLicence(info.Application, info.Version, info.Provider, info.LicenseData);
            var auth = new V1ProvisionAccountServiceFabricAuth(info.AuthOrganizationId, info.AuthCompanyId, info.AuthCountryCode);

            return new V3ProvisionAccountServiceFabric(licence, auth);
        }

        /// <summary>
        /// The sub-builders don't depend on each other, so their order here has no effect on the
        /// result; only the constructor argument order matters.
        /// </summary>
        private V3ProvisionAccountRequestModel CreateProvisionAccountBodyForV3(IProvisionAccountInfo info)
        {
            V3ProvisionAccountServiceFabric serviceFabric = CreateServiceFabricInfoForV3(info.ServiceFabric);
            V3ProvisionAccountDrive drive = CreateDriveInfoForV3(info.SageDrive);
            V2ProvisionAccountUser user = CreateUserInfoForV3(info.User);
            V2ProvisionAccountAccount account = CreateAccountInfoForV3(info.Account);
            V3ProvisionAccountProductSubscription productSubscription = CreateProductSubscriptionInfoForV3(info.ProductSubscription);
            List<V1ProvisionAccountProductLicences> productLicences = CreateProductLicensesInfoForV3(info.ProductLicenses);
            V3ProvisionAccountBusiness business = CreateBusinessInfoForV3(info.Business, info.ProductInstance);
            return new V3ProvisionAccountRequestModel(serviceFabric, drive, user, account, productSubscription, productLicences, business);
        }
    }
}
