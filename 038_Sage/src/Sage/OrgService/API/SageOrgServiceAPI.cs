/*
 * Wraps the generated organisation-service REST clients in task-returning methods. Each method
 * turns an HTTP reply into a result object holding a mapped payload, an OrgServiceResult category,
 * a correlation id and, for some client errors, parsed error details. Each request method follows
 * one path: build a fresh API client on the shared Configuration, hook LastHeaderExceptionFactory,
 * clear LastResponseHeader, run the request through CallClientWithRetry, then read headers and
 * status. Retries with backoff happen only inside CallClientWithRetry. ApiException and
 * AggregateException that escape it are folded into the result by ProcessApiException and
 * HandleApiExceptions, while anything else reaches the caller. Two list methods page through
 * results 25 at a time and merge the pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sage.OrgService.Api;
using Sage.OrgService.API.Interfaces;
using Sage.OrgService.Client;
using Sage.OrgService.Model;
using RestSharp;

namespace Sage.OrgService.API
{
    public class SageOrgServiceAPI
    {
        /// <summary>
        /// Caps the counted failures in CallClientWithRetry: trial rises on 420/429, on 502-504 and
        /// on HTTP request failures, and the loop stops when trial reaches 5, so at most five
        /// counted attempts run; 202 replies do not raise trial and so are not limited by it.
        /// </summary>
        private const int MAX_RETRIES = 5;
        /// <summary>
        /// Base of the exponential backoff: before a retry the helper waits 500 * 2^(trial-1) ms,
        /// that is 500, 1000, 2000 and 4000 ms for trial 1 to 4. GetBusinessUsers also passes this
        /// value as the error code of the ApiException it raises for a null page body.
        /// </summary>
        private const int RETRY_DELAY_MILLISECONDS = 500;
        /// <summary>
        /// Header key read after 202, 420 and 429 replies to get a wait in whole seconds; it is
        /// looked up with TryGetValue on the reply's header dictionary.
        /// </summary>
        private const string RETRY_AFTER_HEADER = "retry-after";
        /// <summary>
        /// Key passed to GetCorrelationId; in the dictionary that LastHeaderExceptionFactory builds
        /// with the default case-sensitive comparer, only a header reported under exactly this
        /// lower-case name is found.
        /// </summary>
        private const string CORRELATION_ID_KEY = "x-correlation-id";
        /// <summary>
        /// Page size sent by both paged methods and also their stop signal: a page holding fewer
        /// than 25 rows is taken to be the last.
        /// </summary>
        private const int DEFAULT_RESULTS_PER_PAGE = 25;

        /// <summary>
        /// Single Configuration shared by every client this instance creates, so the token and base
        /// path set in the constructor apply to all requests, while the API objects themselves are
        /// built anew in each method.
        /// </summary>
        private Configuration Configuration { get; } = new Configuration();

        /// <summary>
        /// Stores the token and base path in the shared Configuration; nothing is checked or sent
        /// here, so an empty or wrong token only shows up when a request fails.
        /// </summary>
        public SageOrgServiceAPI(string token, string basePath = "https://api.sandbox.example/organisation/")
        {
            Configuration.AccessToken = token;
            Configuration.BasePath = basePath;
        }

        /// <summary>
        /// Read-only view of the token held in Configuration; there is no setter, so a different
        /// token needs a new instance.
        /// </summary>
        public string AccessToken
        {
            get
            {
                return Configuration.AccessToken;
            }
        }

        /// <summary>
        /// Read-only view of the base path given to the constructor, or of the default when none
        /// was passed.
        /// </summary>
        public string BasePath
        {
            get
            {
                return Configuration.BasePath;
            }
        }

        /// <summary>
        /// Fetches one business by id. Result.Response is filled only on a 200; any other returned
        /// status leaves Response null and shows only in OrgResult and CorrelationId, while
        /// ApiException or AggregateException failures are folded into the same result instead of
        /// thrown.
        /// </summary>
        public async Task<GetBusinessResult> GetBusinessById(Guid businessId)
        {
            BusinessesApi businessesApi = new BusinessesApi(Configuration);
            // Whenever the client calls this factory, the response headers are copied into
            // LastResponseHeader, which ProcessApiException later reads for the correlation id;
            // without the hook an exception path would find the property null and report no
            // correlation id.
            businessesApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetBusinessResult result = new GetBusinessResult();

            try
            {
                // Cleared before the call so a correlation id left over from an earlier request on
                // this instance is not attached to this result; the property is instance state
                // shared by all methods.
                LastResponseHeader = null;
                // The lambda is re-invoked by CallClientWithRetry on each attempt, so the request
                // is rebuilt every time; the helper returns the last reply it got, which may still
                // be a 429 or 5xx once the counted attempts run out.
                ApiResponse<V1GetBusinessByIdResponseModel> response = await CallClientWithRetry<ApiResponse<V1GetBusinessByIdResponseModel>, V1GetBusinessByIdResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1GetBusinessByIdResponseModel> response = await businessesApi.V1GetBusinessByIdAsyncWithHttpInfo(businessId);

                        return response;
                    }
                );

                // Taken from the returned reply's own headers, not from LastResponseHeader; a
                // missing header leaves CorrelationId null.
                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    // Copies each field of the response model positionally into the info object;
                    // the argument order must match the GetBusinessResultInfo constructor, because
                    // swapped arguments of the same type still compile.
                    result.Response = new GetBusinessResultInfo(response.Data.Id, response.Data.Name, response.Data.DisplayName, response.Data.Telephone, response.Data.Mobile, response.Data.Website,
                       response.Data.RegisteredLocation, response.Data.RegistrationNumber, response.Data.TaxNumber, response.Data.RegisteredCountry, response.Data.ExternalId, response.Data.ExternalSource, response.Data.TemplateId,
                       response.Data.CountryCode, response.Data.Identifier, response.Data.CreatedAt, response.Data.CreatedBy, response.Data.UpdatedAt, response.Data.UpdatedBy, response.Data.BusinessSettings, response.Data.AccountId);
                }

                // Set after the payload so OrgResult reflects the status even for non-200 replies;
                // for example 404 maps to NotFound with Response still null.
                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                // HandleApiExceptions returns false when no inner exception is an ApiException;
                // the bare throw then rethrows the original AggregateException with its stack
                // intact.
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                // An ApiException raised by the client or rethrown by CallClientWithRetry ends
                // here; ProcessApiException fills the error code, details, correlation id and
                // OrgResult from it.
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Fetches a business together with its owner and product instances and copies the nested
        /// generated models into the package's own info types. Null or empty child collections
        /// become empty lists rather than null, so consumers can enumerate them without checks.
        /// </summary>
        public async Task<GetBusinessInformationResult> GetBusinessInformation(Guid businessId)
        {
            BusinessesApi businessesApi = new BusinessesApi(Configuration);
            businessesApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetBusinessInformationResult result = new GetBusinessInformationResult();
            
            try
            {
                LastResponseHeader = null;
                ApiResponse<V1GetBusinessInformationResponseModel> response = await CallClientWithRetry<ApiResponse<V1GetBusinessInformationResponseModel>, V1GetBusinessInformationResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1GetBusinessInformationResponseModel> response = await businessesApi.V1GetBusinessInformationAsyncWithHttpInfo(businessId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    // The list is typed with the generated model class but filled with
                    // GetBusinessInformationBusinessRelatedAccountantsInfo objects, which compiles
                    // only because that info type converts to the model type; the same pattern
                    // holds for the address, auth, product, subscription and license lists below.
                    List<V1GetBusinessInformationResponseModelBusinessRelatedAccountants> relatedAccountants = new List<V1GetBusinessInformationResponseModelBusinessRelatedAccountants>();
                    // Null and empty are both treated as nothing to copy; the Count check only
                    // skips an empty loop.
                    if (response.Data.Business.RelatedAccountants != null && response.Data.Business.RelatedAccountants.Count > 0)
                    {
                        foreach (V1GetBusinessInformationResponseModelBusinessRelatedAccountants relatedAccountant in response.Data.Business.RelatedAccountants)
                        {
                            relatedAccountants.Add(new GetBusinessInformationBusinessRelatedAccountantsInfo(
                                relatedAccountant.BusinessId, relatedAccountant.AccountId, relatedAccountant.Type, relatedAccountant.OwnerUserEmail, relatedAccountant.OwnerUserId));
                        }
                    }

                    // Each address is copied field by field, including CreatedAt, with no sorting
                    // or filtering, so the order is the server's.
                    List<V1GetTenantInformationResponseModelBusinessAddresses> businessAddress = new List<V1GetTenantInformationResponseModelBusinessAddresses>();
                    if (response.Data.Business.Addresses != null && response.Data.Business.Addresses.Count > 0)
                    {
                        foreach (V1GetTenantInformationResponseModelBusinessAddresses address in response.Data.Business.Addresses)
                        {
                            businessAddress.Add(new GetBusinessInformationBusinessAddressInfo(
                                address.Id, address.Type, address.Line1, address.Line2, address.City, address.State, address.County, address.Postcode,
                                address.Country, address.CreatedAt));
                        }
                    }

                    // Owner is dereferenced without a null check, so a 200 body is expected to
                    // include an Owner; only its UserAuths may be null.
                    List<V1GetBusinessInformationResponseModelOwnerUserAuths> ownerUserAuths = new List<V1GetBusinessInformationResponseModelOwnerUserAuths>();
                    if (response.Data.Owner.UserAuths != null && response.Data.Owner.UserAuths.Count > 0)
                    {
                        foreach (V1GetBusinessInformationResponseModelOwnerUserAuths userAuths in response.Data.Owner.UserAuths)
                        {
                            ownerUserAuths.Add(new GetBusinessInformationOwnerUserAuthsInfo(
                                userAuths.ProviderId, userAuths.ProviderType, userAuths.PrincipalId, userAuths.CreatedAt));
                        }
                    }

                    // Builds the product tree bottom-up: licenses per subscription, then
                    // subscriptions per product instance, then the instance itself, so each parent
                    // is constructed with its finished child list.
                    List<V1GetBusinessInformationResponseModelProductInstances> productInstances = new List<V1GetBusinessInformationResponseModelProductInstances>();
                    if (response.Data.ProductInstances != null && response.Data.ProductInstances.Count > 0)
                    {
                        foreach (V1GetBusinessInformationResponseModelProductInstances productInstance in response.Data.ProductInstances)
                        {
                            // A fresh subscription list per instance keeps the subscriptions of
                            // one product out of the next.
                            List<V1GetTenantInformationResponseModelSubscriptions> subscriptions = new List<V1GetTenantInformationResponseModelSubscriptions>();
                            if (productInstance.Subscriptions != null && productInstance.Subscriptions.Count > 0)
                            {
                                foreach (V1GetTenantInformationResponseModelSubscriptions subscription in productInstance.Subscriptions)
                                {
                                    // Likewise a fresh license list per subscription, so licenses
                                    // never carry over between subscriptions.
                                    List<V1GetTenantInformationResponseModelLicenses> licenses = new List<V1GetTenantInformationResponseModelLicenses>();
                                    if (subscription.Licenses != null && subscription.Licenses.Count > 0)
                                    {
                                        foreach (V1GetTenantInformationResponseModelLicenses license in subscription.Licenses)
                                        {
                                            licenses.Add(new GetBusinessInformationProductInstanceLicensesInfo(
                                                license.Id, license.ProductCode, license.ProductLicenseType, license.ExpiresAt, 
                                                license.IsTrial, license.IsExpired, license.CreatedAt));
                                        }
                                    }

                                    subscriptions.Add(new GetBusinessInformationProductInstanceSubscriptionsInfo(
                                        subscription.Id, subscription.ManagingAccountId, subscription.SubscriptionId, subscription.Status,
                                        subscription.BackOfficeId, subscription.BackOfficeSource, subscription.BackOfficeSalesPartner,
                                        subscription.IsTrial, subscription.IsExpired, subscription.ExpiresAt, subscription.CreatedAt, licenses));
                                }
                            }

                            // LaunchUrl is passed last, after the subscriptions list, matching the
                            // info constructor's order.
                            productInstances.Add(new GetBusinessInformationProductInstanceInfo(
                                productInstance.Id, productInstance.AccountId, productInstance.TenantId, productInstance.ProductCode,
                                productInstance.Status, productInstance.IsTrial, productInstance.IsExpired, productInstance.ExpiresAt, productInstance.CreatedAt, subscriptions, productInstance.LaunchUrl));
                        }
                    }

                    // Business is read the same way as Owner, without a null check; AccountId
                    // comes from the top level of the response, while Business.AccountId is copied
                    // separately into the business info.
                    result.Response = new GetBusinessInformationResultInfo(
                        response.Data.AccountId,
                        new GetBusinessInformationBusinessInfo(
                            response.Data.Business.Id, response.Data.Business.Name, response.Data.Business.DisplayName, response.Data.Business.Telephone, response.Data.Business.Mobile, response.Data.Business.Website,
                            response.Data.Business.AccountId, response.Data.Business.ExternalSource, response.Data.Business.ExternalId,
                            response.Data.Business.RegistrationNumber, response.Data.Business.TaxNumber, response.Data.Business.RegisteredCountry, response.Data.Business.RegisteredLocation, response.Data.Business.TemplateId,
                            response.Data.Business.BusinessTypeCode, response.Data.Business.CountryCode, response.Data.Business.Identifier, 
                            response.Data.Business.IsAccountant, relatedAccountants, businessAddress, response.Data.Business.CreatedAt
                        ),
                        new GetBusinessInformationOwnerInfo(
                            response.Data.Owner.Id, response.Data.Owner.Email, response.Data.Owner.FirstName, response.Data.Owner.LastName, response.Data.Owner.Locale, response.Data.Owner.ExternalSource, response.Data.Owner.ExternalId, response.Data.Owner.Platform,
                            response.Data.Owner.CreatedAt, ownerUserAuths
                        ),
                        productInstances
                    );
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Looks a business up by the pair of external source and external id instead of the
        /// service's own id, and returns the same GetBusinessResult shape as GetBusinessById so
        /// callers can treat both lookups alike. Both strings go to the client unchanged; a miss
        /// shows as a non-200 status or as an exception folded into the result.
        /// </summary>
        public async Task<GetBusinessResult> GetBusinessByExternalIdAndSource(string externalSource, string externalId)
        {
            BusinessesApi businessesApi = new BusinessesApi(Configuration);
            businessesApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetBusinessResult result = new GetBusinessResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<V1GetBusinessByExternalIdAndSource> response = await CallClientWithRetry<ApiResponse<V1GetBusinessByExternalIdAndSource>, V1GetBusinessByExternalIdAndSource>(
                    async () =>
                    {
                        ApiResponse<V1GetBusinessByExternalIdAndSource> response = await businessesApi.V1GetBusinessByExternalIdAndSourceAsyncWithHttpInfo(externalSource, externalId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    // In this call ExternalId comes before ExternalSource, the reverse of the
                    // method's own parameter order.
                    result.Response = new GetBusinessResultInfo(response.Data.Id, response.Data.Name, response.Data.DisplayName, response.Data.Telephone, response.Data.Mobile, response.Data.Website,
                       response.Data.RegisteredLocation, response.Data.RegistrationNumber, response.Data.TaxNumber, response.Data.RegisteredCountry, response.Data.ExternalId, response.Data.ExternalSource,
                       response.Data.TemplateId, response.Data.CountryCode, response.Data.Identifier, response.Data.CreatedAt, response.Data.CreatedBy, response.Data.UpdatedAt, response.Data.UpdatedBy, response.Data.BusinessSettings, response.Data.AccountId);
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }
        
        /// <summary>
        /// Sends an update for one business and returns only status, correlation id and error
        /// details; no payload is read from the reply, so 200, 201 and 204 all count as Success.
        /// </summary>
        public async Task<Result> UpdateBusiness(Guid businessId, UpdateBusinessInfo info)
        {
            BusinessesApi businessesApi = new BusinessesApi(Configuration);
            businessesApi.ExceptionFactory = LastHeaderExceptionFactory;
            // Created once per call, outside the retry lambda, so every attempt of this update
            // sends the same idempotency key string; creating it inside the lambda would give each
            // attempt a new key.
            Guid idemponencyKey = Guid.NewGuid();

            Result result = new Result();

            try
            {
                LastResponseHeader = null;

                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        // The as-cast gives the lambda the ApiResponse<object> type that
                        // CallClientWithRetry is instantiated with here.
                        return await businessesApi.V1UpdateBusinessAsyncWithHttpInfo(idemponencyKey.ToString(), businessId, info) as ApiResponse<object>;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Adds an address to a business and, on 201 only, returns the new address id; a 200 would
        /// still map to Success but leave Response null.
        /// </summary>
        public async Task<AddBusinessAddressResult> AddBusinessAddress(Guid businessId, AddBusinessAddressInfo info)
        {
            BusinessAddressesApi businessAddressesApi = new BusinessAddressesApi(Configuration);
            businessAddressesApi.ExceptionFactory = LastHeaderExceptionFactory;
            // The same per-call idempotency key rule as in UpdateBusiness applies here and in
            // every write method below.
            Guid idemponencyKey = Guid.NewGuid();

            AddBusinessAddressResult result = new AddBusinessAddressResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<V1AddBusinessAddressesResponseModel> response = await CallClientWithRetry<ApiResponse<V1AddBusinessAddressesResponseModel>, V1AddBusinessAddressesResponseModel>(
                    async () =>
                    {
                        return await businessAddressesApi.V1AddBusinessAddressesAsyncWithHttpInfo(idemponencyKey.ToString(), businessId, info);
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 201)
                {
                    result.Response = new AddBusinessAddressResultInfo(response.Data.Id);
                }
                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Lists all addresses of a business in one request; no paging is used, so the result holds
        /// whatever that single reply contains.
        /// </summary>
        public async Task<GetBusinessAddressesesResult> GetBusinessAddresses(Guid businessId)
        {
            BusinessAddressesApi businessAddressesApi = new BusinessAddressesApi(Configuration);
            businessAddressesApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetBusinessAddressesesResult result = new GetBusinessAddressesesResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<List<InlineResponse20025>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse20025>>, List<InlineResponse20025>>(
                    async () =>
                    {
                        return await businessAddressesApi.V1GetBusinessAddressesAsyncWithHttpInfo(businessId);
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    // A 200 always yields a list, possibly empty, while any other status leaves
                    // Response null, so callers can tell no addresses apart from a failed request.
                    result.Response = new List<GetBusinessAddressesesResultInfo>();

                    foreach (InlineResponse20025 addr in response.Data)
                    {
                        result.Response.Add(new GetBusinessAddressesesResultInfo(
                            addr.Id, addr.BusinessId, addr.Type, addr.Line1, addr.Line2, addr.City, addr.State, addr.County, addr.Postcode, addr.Country, addr.CreatedAt, addr.CreatedBy, addr.UpdatedAt, addr.UpdatedBy
                            ));
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Patches one address identified by both the business id and the address id; the reply
        /// carries no payload that is read.
        /// </summary>
        public async Task<Result> UpdateBusinessAddress(Guid businessId, Guid businessAddressId, PatchBusinessAddressInfo info)
        {
            BusinessAddressesApi businessAddressesApi = new BusinessAddressesApi(Configuration);
            businessAddressesApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            Result result = new Result();
            try
            {
                LastResponseHeader = null;

                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        // Here the idempotency key is the first argument, whereas
                        // DeleteBusinessAddress passes it last; each client method has its own
                        // parameter order.
                        return await businessAddressesApi.V1UpdateBusinessAddressAsyncWithHttpInfo(idemponencyKey.ToString(), businessId, businessAddressId, info);
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Deletes one address; a success, including a 204 with no body, maps to Success.
        /// </summary>
        public async Task<Result> DeleteBusinessAddress(Guid businessId, Guid businessAddressId)
        {
            BusinessAddressesApi businessAddressesApi = new BusinessAddressesApi(Configuration);
            businessAddressesApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            Result result = new Result();
            try
            {
                LastResponseHeader = null;

                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        return await businessAddressesApi.V1DeleteBusinessAddressAsyncWithHttpInfo(businessId, businessAddressId, idemponencyKey.ToString());
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Lists the relationships of a business, filtered by relationship type and a related
        /// business id passed straight to the client; each row keeps the related business id, its
        /// relationships, names and account id.
        /// </summary>
        public async Task<GetBusinessRelationshipsResult> GetBusinessRelationships(Guid businessId, string relationshipType, Guid relatedBusinessId)
        {
            BusinessesApi businessesApi = new BusinessesApi(Configuration);
            businessesApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetBusinessRelationshipsResult result = new GetBusinessRelationshipsResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<List<InlineResponse20020>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse20020>>, List<InlineResponse20020>>(
                    async () =>
                    {
                        ApiResponse<List<InlineResponse20020>> response = await businessesApi.V1GetBusinessRelationshipsAsyncWithHttpInfo(businessId, relationshipType, relatedBusinessId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new List<GetBusinessRelationshipsResultInfo>();
                    foreach (InlineResponse20020 relationship in response.Data)
                    {
                        result.Response.Add(
                            new GetBusinessRelationshipsResultInfo(
                                relationship.RelatedBusinessId, relationship.Relationships, relationship.Name, relationship.DisplayName, relationship.AccountId
                            )
                        );
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Removes an account invitation by calling the client's reject operation with account id,
        /// invitation id and invite type; the result carries status only.
        /// </summary>
        public async Task<Result> DeleteAccountInvitation(Guid accountId, Guid invitationId, string inviteType)
        {
            AccountInvitationsApi accountInvitationsApi = new AccountInvitationsApi(Configuration);
            accountInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            Result result = new Result();

            try
            {
                LastResponseHeader = null;
                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        ApiResponse<object> response = await accountInvitationsApi.V1RejectAccountInvitationAsyncWithHttpInfo(accountId, invitationId, inviteType, idemponencyKey.ToString());

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Returns the users of an account from a single unpaged request, mapping each row to
        /// GetAccountUsersResultInfo on 200.
        /// </summary>
        public async Task<GetAccountUsersResult> GetAccountUsers(Guid accountId)
        {
            UsersApi usersApi = new UsersApi(Configuration);
            usersApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetAccountUsersResult result = new GetAccountUsersResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<List<InlineResponse20030>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse20030>>, List<InlineResponse20030>>(
                    async () =>
                    {
                        ApiResponse<List<InlineResponse20030>> response = await usersApi.V1GetAccountUsersAsyncWithHttpInfo(accountId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new List<GetAccountUsersResultInfo>();
                    foreach (InlineResponse20030 user in response.Data)
                    {
                        result.Response.Add(
                            new GetAccountUsersResultInfo(
                                user.Id, user.Email, user.FirstName, user.LastName, user.Initials, user.Locale, user.ExternalId, user.ExternalSource, user.Platform, user.CreatedAt, user.CreatedBy, user.UpdatedAt, user.UpdatedBy
                            )
                        );
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Fetches one user through the client's V2 operation; user settings and auths are passed
        /// through as the generated objects rather than copied.
        /// </summary>
        public async Task<GetUserByIdResult> GetUserById(Guid userId)
        {
            UsersApi usersApi = new UsersApi(Configuration);
            usersApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetUserByIdResult result = new GetUserByIdResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<V2GetUserByIdResponseModel> response = await CallClientWithRetry<ApiResponse<V2GetUserByIdResponseModel>, V2GetUserByIdResponseModel>(
                    async () =>
                    {
                        ApiResponse<V2GetUserByIdResponseModel> response = await usersApi.V2GetUserByIdAsyncWithHttpInfo(userId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new GetUserByIdResultInfo(
                        response.Data.Id, response.Data.Email, response.Data.FirstName, response.Data.LastName, response.Data.Initials, response.Data.Locale, response.Data.ExternalId, response.Data.ExternalSource, response.Data.Platform, response.Data.CreatedAt, response.Data.CreatedBy, response.Data.UpdatedAt, response.Data.UpdatedBy, response.Data.DeletedBy, response.Data.DeletedAt, response.Data.UserSettings, response.Data.UserAuths
                    );
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an invitation for a user on an account and returns its token only when the
        /// status is 201.
        /// </summary>
        public async Task<CreateUserAccountInvitationResult> CreateUserAccountInvitation(Guid accountId, CreateUserAccountInvitationInfo info)
        {
            AccountInvitationsApi accountInvitationsApi = new AccountInvitationsApi(Configuration);
            accountInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            CreateUserAccountInvitationResult result = new CreateUserAccountInvitationResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<V1CreateUserAccountInviteResponseModel> response = await CallClientWithRetry<ApiResponse<V1CreateUserAccountInviteResponseModel>, V1CreateUserAccountInviteResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1CreateUserAccountInviteResponseModel> response = await accountInvitationsApi.V1CreateUserAccountInviteAsyncWithHttpInfo(idemponencyKey.ToString(), accountId, info);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 201)
                {
                    result.Response = new CreateUserAccountInvitationResultInfo(response.Data.Token);
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Group variant of the invitation call, with its own request and response models; only the
        /// token is surfaced, again on 201 only.
        /// </summary>
        public async Task<CreateGroupAccountInvitationResult> CreateGroupAccountInvitation(Guid accountId, CreateGroupAccountInvitationInfo info)
        {
            AccountInvitationsApi accountInvitationsApi = new AccountInvitationsApi(Configuration);
            accountInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            CreateGroupAccountInvitationResult result = new CreateGroupAccountInvitationResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<V1CreateGroupAccountInviteResponseModel> response = await CallClientWithRetry<ApiResponse<V1CreateGroupAccountInviteResponseModel>, V1CreateGroupAccountInviteResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1CreateGroupAccountInviteResponseModel> response = await accountInvitationsApi.V1CreateGroupAccountInviteAsyncWithHttpInfo(idemponencyKey.ToString(), accountId, info);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 201)
                {
                    result.Response = new CreateGroupAccountInvitationResultInfo(response.Data.Token);
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Cancels the invitation identified by its token; here the key is passed after the token.
        /// </summary>
        public async Task<Result> CancelAccountInvitation(Guid token)
        {
            AccountInvitationsApi accountInvitationsApi = new AccountInvitationsApi(Configuration);
            accountInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            Result result = new Result();

            try
            {
                LastResponseHeader = null;
                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        ApiResponse<object> response = await accountInvitationsApi.V1CancelAccountInvitationAsyncWithHttpInfo(token, idemponencyKey.ToString());

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Resends the invitation identified by its token, using the same per-call key so all retry
        /// attempts of one resend share it.
        /// </summary>
        public async Task<Result> ResendAccountInvitation(Guid token)
        {
            AccountInvitationsApi accountInvitationsApi = new AccountInvitationsApi(Configuration);
            accountInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            Result result = new Result();

            try
            {
                LastResponseHeader = null;
                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        ApiResponse<object> response = await accountInvitationsApi.V1ResendAccountInvitationAsyncWithHttpInfo(token, idemponencyKey.ToString());

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Lists an account's invitations of the given type in one request; unlike
        /// GetAccountInvitationsSentFromBusiness it neither pages nor escapes the type value.
        /// </summary>
        public async Task<GetAllAccountInvitationsResult> GetAllAccountInvitations(Guid accountId, string inviteType)
        {
            AccountInvitationsApi accountInvitationsApi = new AccountInvitationsApi(Configuration);
            accountInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetAllAccountInvitationsResult result = new GetAllAccountInvitationsResult();

            try 
            { 
                LastResponseHeader = null;
                ApiResponse<List<InlineResponse2001>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse2001>>, List<InlineResponse2001>>(
                    async () =>
                    {
                        ApiResponse<List<InlineResponse2001>> response = await accountInvitationsApi.V1GetAllAccountInvitationsAsyncWithHttpInfo(accountId, inviteType);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new List<GetAllAccountInvitationsResultInfo>();
                    foreach (InlineResponse2001 invite in response.Data)
                    {
                        result.Response.Add(
                            new GetAllAccountInvitationsResultInfo(
                                invite.Id, invite.InviteType, invite.Email, invite.SenderName,
                                invite.Token, invite.Locale, invite.ExpiresAt, invite.CancelledAt,
                                invite.DeclinedAt, invite.DeclinedBy, invite.FailedAt, invite.CompletedAt,
                                invite.IssuedBy, invite.AcceptedAt, invite.AcceptedBy, invite.CreatedAt,
                                invite.CreatedBy, invite.UpdatedAt, invite.UpdatedBy, invite.AccountPermissions, invite.Roles, invite.TransferType
                            )
                        );
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Reads one invitation by token; the info object also carries the business identifier and
        /// the source and target business ids that GetAllAccountInvitations omits.
        /// </summary>
        public async Task<GetAccountInvitationByTokenResult> GetAccountInvitationByToken(Guid token)
        {
            AccountInvitationsApi accountInvitationsApi = new AccountInvitationsApi(Configuration);
            accountInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetAccountInvitationByTokenResult result = new GetAccountInvitationByTokenResult();

            try 
            {     
                LastResponseHeader = null;
                ApiResponse<V1GetAccountInvitationByTokenResponseModel> response = await CallClientWithRetry<ApiResponse<V1GetAccountInvitationByTokenResponseModel>, V1GetAccountInvitationByTokenResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1GetAccountInvitationByTokenResponseModel> response = await accountInvitationsApi.V1GetAccountInvitationByTokenAsyncWithHttpInfo(token);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new GetAccountInvitationByTokenResultInfo(
                        response.Data.Id, response.Data.InviteType, response.Data.BusinessIdentifier, response.Data.TargetBusinessId, response.Data.SourceBusinessId,
                        response.Data.Email, response.Data.SenderName, response.Data.Token, response.Data.Locale, response.Data.ExpiresAt, response.Data.CancelledAt,
                        response.Data.DeclinedAt, response.Data.DeclinedBy, response.Data.FailedAt, response.Data.CompletedAt, response.Data.IssuedBy,
                        response.Data.AcceptedAt, response.Data.AcceptedBy, response.Data.CreatedAt, response.Data.CreatedBy, response.Data.UpdatedAt, response.Data.UpdatedBy,
                        response.Data.AccountPermissions, response.Data.Roles, response.Data.TransferType
                    );
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Lists the role assignments of one user within one account; each row keeps the role,
        /// product instance, tenant and business references as given.
        /// </summary>
        public async Task<GetAccountUserRolesResult> GetAccountUserRoles(Guid accountId, Guid userId)
        {
            AccountsApi accountsApi = new AccountsApi(Configuration);
            accountsApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetAccountUserRolesResult result = new GetAccountUserRolesResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<List<InlineResponse20014>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse20014>>, List<InlineResponse20014>>(
                    async () =>
                    {
                        ApiResponse<List<InlineResponse20014>> response = await accountsApi.V1GetAccountUserRolesAsyncWithHttpInfo(accountId, userId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new List<GetAccountUserRolesResultInfo>();
                    foreach (InlineResponse20014 user in response.Data)
                    {
                        result.Response.Add(
                            new GetAccountUserRolesResultInfo(
                                user.UserId, user.Id, user.Role, user.AccountId, user.ProductInstance, user.TenantId, user.Business, user.CreatedAt, user.CreatedBy, user.UpdatedAt, user.UpdatedBy
                            )
                        );
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Updates a user within an account and reports status only.
        /// </summary>
        public async Task<Result> UpdateAccountUser(Guid accountId, Guid userId, UpdateAccountUserInfo info)
        {
            AccountsApi accountsApi = new AccountsApi(Configuration);
            accountsApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            Result result = new Result();

            try
            {
                LastResponseHeader = null;

                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        return await accountsApi.V1UpdateAccountUserAsyncWithHttpInfo(idemponencyKey.ToString(), accountId, userId, info);
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Removes a user's link to a product instance; the key is passed last.
        /// </summary>
        public async Task<Result> UnlinkUserFromProductInstance(Guid accountId, Guid productInstanceId, Guid userId)
        {
            ProductInstancesApi productInstance = new ProductInstancesApi(Configuration);
            productInstance.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            Result result = new Result();

            try
            {
                LastResponseHeader = null;

                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        return await productInstance.V1UnLinkUserFromProductInstanceAsyncWithHttpInfo(accountId, productInstanceId, userId, idemponencyKey.ToString());
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }
        
        /// <summary>
        /// Collects every user of a business by requesting pages of 25 until a stop condition
        /// holds, merging them into one list. On any failure part way through, whether a non-200
        /// page or an exception, Response is set to null so callers never see a partial list;
        /// OrgResult reflects the most recent page.
        /// </summary>
        public async Task<GetBusinessUsersResult> GetBusinessUsers(Guid businessId)
        {

            UsersApi usersApi = new UsersApi(Configuration);
            usersApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetBusinessUsersResult result = new GetBusinessUsersResult();

            try
            {
                LastResponseHeader = null;
                // Created up front because pages are appended to it; the failure paths below reset
                // it to null.
                result.Response = new List<GetBusinessUsersResultInfo>();

                int pageIndex = 1;
                // Null means the total is unknown, and then only a short page ends the loop.
                int? totalItems = null;

                while (true)
                {
                    ApiResponse<List<InlineResponse20032>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse20032>>, List<InlineResponse20032>>(
                        async () =>
                        {
                            // The lambda reads pageIndex when invoked, so retries inside
                            // CallClientWithRetry request that same page; pageIndex only changes
                            // after a page is processed.
                            ApiResponse<List<InlineResponse20032>> response = await usersApi.V1GetBusinessUsersAsyncWithHttpInfo(businessId, pageIndex, DEFAULT_RESULTS_PER_PAGE);

                            return response;
                        }
                    );

                    // The correlation id is taken from the first page, and is overwritten by a
                    // failing page so that it points at the request that failed.
                    if (pageIndex == 1 || response.StatusCode != 200)
                    {
                        result.CorrelationId = GetCorrelationId(response.Headers);
                    }

                    // Overwritten for each page, so after the loop it reflects the last page
                    // fetched.
                    result.OrgResult = ConvertBridgeResult(response.StatusCode);

                    if (response.StatusCode != 200)
                    {
                        // Example: page 1 returns 25 users and page 2 returns 503 after retries;
                        // Response becomes null, OrgResult becomes ServerUnavailable and the
                        // correlation id is page 2's.
                        result.Response = null;
                        break;
                    }

                    // totalItems should be calculated only on the first iteration.
                    if (pageIndex == 1)
                    {
                        // FirstOrDefault on a missing header yields the default pair, whose null
                        // Value makes the TryParse calls below fail.
                        KeyValuePair<string, string> totalItemsHeader = response.Headers.FirstOrDefault(header => header.Key.Equals("X-Pagination-TotalItems", StringComparison.OrdinalIgnoreCase));
                        KeyValuePair<string, string> totalItemsLimitExceededHeader = response.Headers.FirstOrDefault(header => header.Key.Equals("X-Pagination-TotalItems-LimitExceeded", StringComparison.OrdinalIgnoreCase));

                        int tmpTotalItems;

                        // All three conditions must hold: with headers 60 and false, totalItems
                        // becomes 60; with 60 and true, or with a missing limit header, it stays
                        // null.
                        if (int.TryParse(totalItemsHeader.Value, out tmpTotalItems) && 
                            bool.TryParse(totalItemsLimitExceededHeader.Value, out bool limitExceeded) && 
                            !limitExceeded)
                        {
                            totalItems = tmpTotalItems;
                        }
                    }

                    if (response.Data == null)
                    {
                        // The error code here is the RETRY_DELAY_MILLISECONDS value, 500; the
                        // catch below passes it to ProcessApiException, which maps it to
                        // InternalServerError with no error details, and Response is nulled.
                        throw new ApiException(RETRY_DELAY_MILLISECONDS, "Get Business Users returned a null response body.");
                    }

                    List<InlineResponse20032> businessUsers = response.Data;

                    foreach (InlineResponse20032 user in businessUsers)
                    {
                        result.Response.Add(new GetBusinessUsersResultInfo(
                            user.UserId, user.Email, user.FirstName, user.LastName, user.Initials, user.Locale, user.ExternalId, user.ExternalSource,
                            user.Platform, user.CreatedAt, user.CreatedBy, user.UpdatedAt, user.UpdatedBy, user.BusinessId, user.LastAccessed));
                    }

                    // "Out of range" exceptions are an extreme edge case when paging isn't ideal,
                    // its possible user data changed while fetching the pages.
                    // Ultimately some fail saves are worth not having to check total items on every call.
                    // (in the normal case not much more time is spent fetching total items if the first page is filled up)
                    bool outOfRangeException = businessUsers.Count < DEFAULT_RESULTS_PER_PAGE;

                    // if all of the records haven't yet been fetched, request the next page.
                    if ((totalItems != null && result.Response.Count >= totalItems) || outOfRangeException)
                    {
                        // Worked example: with totalItems 60, two full pages leave the count at
                        // 50, and page 3 brings 10 rows, giving 60 and a short page, so the loop
                        // ends after three requests; with 50 it ends after page 2, since 50 >= 50,
                        // without a third request.
                        break;
                    }

                    // Only reached after a full page with the total not yet reached; with no total
                    // header and exactly 25 users, the next request returns an empty page that
                    // ends the loop.
                    pageIndex++;                    
                }
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
                // Only reached when HandleApiExceptions found an ApiException; pages collected
                // before the failure are discarded.
                result.Response = null;
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
                // The same discard applies to a direct ApiException, including the null-body one
                // raised above.
                result.Response = null;
            }

            return result;
        }

        /// <summary>
        /// Lists the product instances linked to a user in one unpaged request; the deleted-at and
        /// deleted-by fields are copied too, so deleted instances are not filtered out here.
        /// </summary>
        public async Task<GetUserProductInstancesResult> GetUserProductInstances(Guid userId)
        {
            ProductInstancesApi productInstances = new ProductInstancesApi(Configuration);
            productInstances.ExceptionFactory = LastHeaderExceptionFactory;

            GetUserProductInstancesResult result = new GetUserProductInstancesResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<List<InlineResponse2007>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse2007>>, List<InlineResponse2007>>(
                    async () =>
                    {
                        ApiResponse<List<InlineResponse2007>> response = await productInstances.V1GetUserProductInstancesAsyncWithHttpInfo(userId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new List<GetUserProductInstancesResultInfo>();
                    foreach (InlineResponse2007 user in response.Data)
                    {
                        result.Response.Add(
                            new GetUserProductInstancesResultInfo(
                                user.Id, user.AccountId, user.BusinessId, user.TenantId, user.ProductCode, user.Name, user.Trial, user.Conflict, user.ProductLicenseTypeCodes, user.ProductType, user.Status, user.CreatedAt, user.CreatedBy, user.UpdatedAt, user.UpdatedBy, user.DeletedAt, user.DeletedBy
                            )
                        );
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Changes a user's email with a per-call idempotency key and reports status only; no
        /// response payload is read.
        /// </summary>
        public async Task<Result> ChangeUserEmail(Guid userId, string email)
        {
            UsersApi usersApi = new UsersApi(Configuration);
            usersApi.ExceptionFactory = LastHeaderExceptionFactory;

            Guid idemponencyKey = Guid.NewGuid();

            GetUserProductInstancesResult result = new GetUserProductInstancesResult();

            try
            {
                LastResponseHeader = null;

                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        return await usersApi.V1ChangeUserEmailAsyncWithHttpInfo(idemponencyKey.ToString(), userId, email);
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Removes a user from a business; only status, correlation id and error details come back.
        /// </summary>
        public async Task<Result> UnlinkUserFromBusiness(Guid businessId, Guid userId)
        {
            BusinessesApi businessApi = new BusinessesApi(Configuration);
            businessApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            GetUserProductInstancesResult result = new GetUserProductInstancesResult();

            try
            {
                LastResponseHeader = null;

                ApiResponse<object> response = await CallClientWithRetry<ApiResponse<object>, object>(
                    async () =>
                    {
                        return await businessApi.V1UnlinkUserFromBusinessAsyncWithHttpInfo(businessId, userId, idemponencyKey.ToString());
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Collects the outgoing invitations of a business page by page, optionally filtered by
        /// invite type. Unlike GetBusinessUsers, CorrelationId and OrgResult are set from the first
        /// page only, and a later non-200 page just stops the loop, keeping the rows gathered so
        /// far and the first page's Success.
        /// </summary>
        public async Task<GetAccountInvitationsSentFromBusinessResult> GetAccountInvitationsSentFromBusiness(Guid businessId, string filterInviteType = null)
        {
            BusinessInvitationsApi businessInvitationsApi = new BusinessInvitationsApi (Configuration);
            businessInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetAccountInvitationsSentFromBusinessResult result = new GetAccountInvitationsSentFromBusinessResult();

            try
            {
                LastResponseHeader = null;

                // Null means no filter is sent.
                string filter = null;

                bool appendResults = true;
                int? totalItems = null;

                if (!string.IsNullOrEmpty(filterInviteType))
                {
                    // Builds a filter expression and doubles single quotes so a value cannot end
                    // the quoted literal early: an invite type of a'b becomes InviteType eq
                    // 'a''b'.
                    filter = $"InviteType eq '{filterInviteType.Replace("'", "''")}'";
                }

                int pageIndex = 1;
                while (appendResults)
                {
                    ApiResponse<List<InlineResponse20018>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse20018>>, List<InlineResponse20018>>(
                        async () =>
                        {
                            // As in GetBusinessUsers, retries re-request the current page; the
                            // filter is the same on every page.
                            ApiResponse<List<InlineResponse20018>> response = await businessInvitationsApi.V1GetAccountInvitationsSentFromBusinessAsyncWithHttpInfo(businessId, filter, pageIndex, DEFAULT_RESULTS_PER_PAGE);

                            return response;
                        }
                    );

                    if (pageIndex == 1)
                    {
                        result.CorrelationId = GetCorrelationId(response.Headers);
                        // Both are fixed by page 1 and are not updated by later pages.
                        result.OrgResult = ConvertBridgeResult(response.StatusCode);

                        // Matches the total-items header by its whole name in any case, so the
                        // limit-exceeded flag beside it is never read as the total.
                        KeyValuePair<string, string> totalItemsHeader = response.Headers.FirstOrDefault(x => x.Key.Equals("X-Pagination-TotalItems", StringComparison.OrdinalIgnoreCase));
                        // A missing header leaves totalItems null; a present but non-numeric value
                        // makes Convert.ToInt32 throw FormatException, which neither catch block
                        // below handles.
                        if (totalItemsHeader.Value != null)
                        {
                            totalItems = Convert.ToInt32(totalItemsHeader.Value);
                        }
                    }

                    // On page 1 a non-200 leaves Response null; on a later page the rows already
                    // added stay.
                    if (response.StatusCode != 200)
                    {
                        break;
                    }

                    if (result.Response == null)
                    {
                        // Created lazily on the first successful page, so a first-page failure
                        // leaves Response null.
                        result.Response = new List<GetAccountInvitationsSentFromBusinessResultInfo>();
                    }
                    foreach (InlineResponse20018 invite in response.Data)
                    {
                        result.Response.Add(new GetAccountInvitationsSentFromBusinessResultInfo(
                            invite.Id, invite.TargetBusinessId, invite.TargetBusinessName, invite.BusinessIdentifier, invite.InviteType, invite.Email,
                            invite.Token, invite.ExpiresAt, invite.CancelledAt, invite.DeclinedAt, invite.DeclinedBy, invite.FailedAt, invite.CompletedAt,
                            invite.IssuedBy, invite.AcceptedAt, invite.AcceptedBy, invite.CreatedAt, invite.CreatedBy, invite.UpdatedAt, invite.UpdatedBy, invite.Roles, invite.TransferType)
                        );
                    }

                    // Stops on a short page or once 25 * pageIndex passes the total. For a total
                    // of 50: page 1 covers 25 items, page 2 covers 50, which is not above 50, so
                    // page 3 is still requested. When no total header is present, totalItems stays
                    // null, the comparison is false and only a short page stops.
                    if (response.Data.Count < DEFAULT_RESULTS_PER_PAGE || (DEFAULT_RESULTS_PER_PAGE * pageIndex) > totalItems)
                    {
                        // Clearing the flag instead of breaking lets the while condition end the
                        // loop after this page's rows are stored.
                        appendResults = false;
                    }
                    else
                    {
                        pageIndex++;
                    }
                }
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Lists the incoming invitations of a business in a single request, with the source
        /// business id and name in place of the target fields of the outgoing variant.
        /// </summary>
        public async Task<GetAccountInvitationsSentToBusinessResult> GetAccountInvitationsSentToBusiness(Guid businessId)
        {
            BusinessInvitationsApi businessInvitationsApi = new BusinessInvitationsApi(Configuration);
            businessInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetAccountInvitationsSentToBusinessResult result = new GetAccountInvitationsSentToBusinessResult();

            try
            {
                LastResponseHeader = null;

                ApiResponse<List<InlineResponse20019>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse20019>>, List<InlineResponse20019>>(
                    async () =>
                    {
                        ApiResponse<List<InlineResponse20019>> response = await businessInvitationsApi.V1GetAccountInvitationsSentToBusinessAsyncWithHttpInfo(businessId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new List<GetAccountInvitationsSentToBusinessResultInfo>();
                    foreach (InlineResponse20019 invite in response.Data)
                    {
                        result.Response.Add(
                            new GetAccountInvitationsSentToBusinessResultInfo(
                                invite.Id, invite.SourceBusinessId, invite.SourceBusinessName, invite.SenderName, invite.InviteType, invite.Email,
                                invite.Token, invite.ExpiresAt, invite.CancelledAt, invite.DeclinedAt, invite.DeclinedBy, invite.FailedAt, invite.CompletedAt,
                                invite.IssuedBy, invite.AcceptedAt, invite.AcceptedBy, invite.CreatedAt, invite.CreatedBy, invite.UpdatedAt, invite.UpdatedBy, invite.Roles, invite.TransferType
                            )
                        );
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Lists the product subscriptions of an account in one request; Settings is passed through
        /// as the generated object.
        /// </summary>
        public async Task<GetProductSubscriptionsResult> GetProductSubscriptions(Guid accountId)
        {
            ProductSubscriptionsApi productSubscriptionsApi = new ProductSubscriptionsApi(Configuration);
            productSubscriptionsApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetProductSubscriptionsResult result = new GetProductSubscriptionsResult();

            try
            {
                LastResponseHeader = null;

                ApiResponse<List<InlineResponse20012>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse20012>>, List<InlineResponse20012>>(
                    async () =>
                    {
                        ApiResponse<List<InlineResponse20012>> response = await productSubscriptionsApi.V1GetProductSubscriptionsAsyncWithHttpInfo(accountId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new List<GetProductSubscriptionsResultInfo>();
                    foreach (InlineResponse20012 sub in response.Data)
                    {
                        result.Response.Add(
                            new GetProductSubscriptionsResultInfo(
                                sub.Id, sub.AccountId, sub.ManagingAccountId, sub.SubscriptionId, 
                                sub.Origin, sub.BackOfficeId, sub.BackOfficeSource, sub.Status,
                                sub.CreatedAt, sub.CreatedBy, sub.UpdatedAt, sub.UpdatedBy, sub.Settings
                            )
                        );
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Fetches one subscription of an account and maps the same fields as the list variant into
        /// a single info object.
        /// </summary>
        public async Task<GetProductSubscriptionByIdResult> GetProductSubscriptionById(Guid accountId, Guid productSubscriptionId)
        {
            ProductSubscriptionsApi productSubscriptionsApi = new ProductSubscriptionsApi(Configuration);
            productSubscriptionsApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetProductSubscriptionByIdResult result = new GetProductSubscriptionByIdResult();

            try
            {
                LastResponseHeader = null;

                ApiResponse<V1GetProductSubscriptionByIdResponseModel> response = await CallClientWithRetry<ApiResponse<V1GetProductSubscriptionByIdResponseModel>, V1GetProductSubscriptionByIdResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1GetProductSubscriptionByIdResponseModel> response = await productSubscriptionsApi.V1GetProductSubscriptionByIdAsyncWithHttpInfo(accountId, productSubscriptionId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new GetProductSubscriptionByIdResultInfo(
                        response.Data.Id, response.Data.AccountId, response.Data.ManagingAccountId, response.Data.SubscriptionId,
                        response.Data.Origin, response.Data.BackOfficeId, response.Data.BackOfficeSource, response.Data.Status,
                        response.Data.CreatedAt, response.Data.CreatedBy, response.Data.UpdatedAt, response.Data.UpdatedBy, response.Data.Settings
                     );
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Employee variant of the account invitation call; the token is returned on 201 only.
        /// </summary>
        public async Task<CreateEmployeeUserAccountInvitationResult> CreateEmployeeUserAccountInvitation(Guid accountId, CreateEmployeeUserAccountInvitationInfo info)
        {
            AccountInvitationsApi accountInvitationsApi = new AccountInvitationsApi(Configuration);
            accountInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            CreateEmployeeUserAccountInvitationResult result = new CreateEmployeeUserAccountInvitationResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<V1CreateEmployeeUserAccountInviteResponseModel> response = await CallClientWithRetry<ApiResponse<V1CreateEmployeeUserAccountInviteResponseModel>, V1CreateEmployeeUserAccountInviteResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1CreateEmployeeUserAccountInviteResponseModel> response = await accountInvitationsApi.V1CreateEmployeeUserAccountInviteAsyncWithHttpInfo(idemponencyKey.ToString(), accountId, info);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 201)
                {
                    result.Response = new CreateEmployeeUserAccountInvitationResultInfo(response.Data.Token);
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Lists the license id, type and expiry for one product instance of an account.
        /// </summary>
        public async Task<GetProductInstanceLicensesResult> GetProductInstanceLicenses(Guid accountId, Guid productInstanceId)
        {
            ProductInstancesApi productInstance = new ProductInstancesApi(Configuration);
            productInstance.ExceptionFactory = LastHeaderExceptionFactory;

            GetProductInstanceLicensesResult result = new GetProductInstanceLicensesResult();

            try
            {
                LastResponseHeader = null;

                ApiResponse<List<InlineResponse2004>> response = await CallClientWithRetry<ApiResponse<List<InlineResponse2004>>, List<InlineResponse2004>>(
                    async () =>
                    {
                        ApiResponse<List<InlineResponse2004>> response = await productInstance.V1GetProductInstanceLicensesAsyncWithHttpInfo(accountId, productInstanceId);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new List<GetProductInstanceLicensesResultInfo>();
                    foreach (InlineResponse2004 lic in response.Data)
                    {
                        result.Response.Add(
                            new GetProductInstanceLicensesResultInfo(
                                lic.ProductLicenseId, lic.ProductLicenseType, lic.Expires)
                        );
                    }
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Finds an account by its owner's email; platform and the two flags default to null and
        /// are passed through as given.
        /// </summary>
        public async Task<GetAccountByOwnerEmailResult> GetAccountByOwnerEmail(string email, string platform = null, bool? includeSoftDeleted = null, bool? onlyGMOOwners = null)
        {
            AccountsApi accountApi = new AccountsApi(Configuration);
            accountApi.ExceptionFactory = LastHeaderExceptionFactory;

            GetAccountByOwnerEmailResult result = new GetAccountByOwnerEmailResult();

            try
            {
                LastResponseHeader = null;

                ApiResponse<V1GetAccountByOwnerEmailResponseModel> response = await CallClientWithRetry<ApiResponse<V1GetAccountByOwnerEmailResponseModel>, V1GetAccountByOwnerEmailResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1GetAccountByOwnerEmailResponseModel> response = await accountApi.V1GetAccountByOwnerEmailAsyncWithHttpInfo(email, platform, includeSoftDeleted, onlyGMOOwners);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    result.Response = new GetAccountByOwnerEmailResultInfo(response.Data.Id, response.Data.UserId, response.Data.ExternalId, response.Data.ExternalSource, response.Data.CreatedAt, response.Data.CreatedBy, response.Data.UpdatedAt, response.Data.UpdatedBy, response.Data.DeletedAt, response.Data.DeletedBy, response.Data.AccountSettings);
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Creates a user invitation through the business-invitations client rather than the
        /// account one; the token is returned on 201.
        /// </summary>
        public async Task<CreateUserBusinessInvitationResult> CreateUserBusinessInvitation(Guid businessId, CreateUserBusinessInvitationInfo info)
        {
            BusinessInvitationsApi businessInvitationsApi = new BusinessInvitationsApi(Configuration);
            businessInvitationsApi.ExceptionFactory = LastHeaderExceptionFactory;
            Guid idemponencyKey = Guid.NewGuid();

            CreateUserBusinessInvitationResult result = new CreateUserBusinessInvitationResult();

            try
            {
                LastResponseHeader = null;
                ApiResponse<V1CreateUserBusinessInviteResponseModel> response = await CallClientWithRetry<ApiResponse<V1CreateUserBusinessInviteResponseModel>, V1CreateUserBusinessInviteResponseModel>(
                    async () =>
                    {
                        ApiResponse<V1CreateUserBusinessInviteResponseModel> response = await businessInvitationsApi.V1CreateUserBusinessInviteAsyncWithHttpInfo(idemponencyKey.ToString(), businessId, info);

                        return response;
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 201)
                {
                    result.Response = new CreateUserBusinessInvitationResultInfo(response.Data.Token);
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Sends a login record for a business and product code. Unlike the other methods it checks
        /// its input first and returns the generated response model itself as Response.
        /// </summary>
        public async Task<RecordUserLoginResultInfo> RecordUserLogin(Guid businessId, string productCode)
        {
            if (String.IsNullOrEmpty(productCode))
            {
                // Thrown before any client or request is created, so an empty product code never
                // reaches the service and is not folded into the result.
                throw new ArgumentException("'productCode' cannot be null or empty.", nameof(productCode));
            }

            UsersApi usersApi = new UsersApi(Configuration);
            usersApi.ExceptionFactory = LastHeaderExceptionFactory;

            Guid idemponencyKey = Guid.NewGuid();

            // The request body is built once, outside the retry lambda, so all attempts send the
            // same object with the same key.
            V1RecordUserLoginByJWTRequestModel request = new V1RecordUserLoginByJWTRequestModel() { BusinessId = businessId, ProductCode = productCode };

            RecordUserLoginResultInfo result = new RecordUserLoginResultInfo();

            try
            {
                LastResponseHeader = null;

                ApiResponse<V1RecordUserLoginByJWTResponseModel> response = await CallClientWithRetry<ApiResponse<V1RecordUserLoginByJWTResponseModel>, V1RecordUserLoginByJWTResponseModel>(
                    async () =>
                    {
                        return await usersApi.V1RecordUserLoginByJWTAsyncWithHttpInfo(idemponencyKey.ToString(), request);
                    }
                );

                result.CorrelationId = GetCorrelationId(response.Headers);

                if (response.StatusCode == 200)
                {
                    // The generated model is stored as is rather than copied into an info type.
                    result.Response = response.Data;
                }

                result.OrgResult = ConvertBridgeResult(response.StatusCode);
            }
            catch (AggregateException ex)
            {
                if (!HandleApiExceptions(ex, result))
                {
                    throw;
                }
            }
            catch (ApiException apiEx)
            {
                ProcessApiException(apiEx, result);
            }

            return result;
        }

        /// <summary>
        /// Copies a deserialized error body into the result: the top-level code, plus one
        /// ErrorDetail per entry with its code and field. Any exception is swallowed, so the result
        /// keeps whatever was set before it: a null data object leaves ErrorCode and ErrorDetails
        /// untouched, while an exception inside the loop keeps the details added so far.
        /// </summary>
        private void ConvertErrorResponse(ErrorResponse data, Result result)
        {
            try
            {
                result.ErrorCode = data.Code;
                result.ErrorDetails = new List<ErrorDetail>();
                // Null Details yields an empty list rather than null, so once this line runs the
                // result always carries a list.
                if (data.Details != null)
                {
                    foreach (ErrorResponseDetails detail in data.Details)
                    {
                        ErrorDetail errorDetail = new ErrorDetail()
                        {
                            Code = detail.Code,
                            Field = detail.Field
                        };
                        result.ErrorDetails.Add(errorDetail);
                    }
                }
            }
            catch (Exception)
            {
                // noop
            }
        }

        /// <summary>
        /// Maps an HTTP status to OrgServiceResult. Codes not listed fall to Unknown, for example
        /// 418 or 302; 0 is treated as Timeout, 420 is grouped with 429, and 423 with 500.
        /// </summary>
        private OrgServiceResult ConvertBridgeResult(int statusCode)
        {
            switch(statusCode)
            {
                case 0: // unknown
                    return OrgServiceResult.Timeout;
                case 200: // OK
                case 201: // created
                case 204: // no content
                    return OrgServiceResult.Success;
                case 400: // bad request
                    return OrgServiceResult.BadRequest;
                case 401: // unauthorized
                    return OrgServiceResult.Unauthorized;
                case 403: // forbidden
                    return OrgServiceResult.Forbidden;
                case 404: // not found
                    return OrgServiceResult.NotFound;
                case 408: // request timeout
                    return OrgServiceResult.RequestTimeout;
                case 409: // conflict
                    return OrgServiceResult.Conflict;
                case 422: // unprocessable entity
                    return OrgServiceResult.NotProcessable;
                case 420: // too many requests
                case 429: // to many requests
                    return OrgServiceResult.TooManyRequests;
                case 500: // internal server error
                case 423: // locked
                    return OrgServiceResult.InternalServerError;
                case 502: // bad gateway
                case 503: // service unavailable
                case 504: // gateway timeout
                    return OrgServiceResult.ServerUnavailable;
                default:
                    return OrgServiceResult.Unknown;
            }
        }

        /// <summary>
        /// Runs the request delegate until a reply needs no retry or the counted attempts run out,
        /// and returns the last reply; T is constrained to ApiResponse&lt;TT&gt; so StatusCode and
        /// Headers can be read. Only 202, 420, 429, 502, 503, 504 and HTTP request failures, direct
        /// or wrapped in an AggregateException, are retried; any other status is returned and any
        /// other exception is rethrown once the loop stops.
        /// </summary>
        private static async Task<T> CallClientWithRetry<T, TT>(Func<Task<T>> method) where T : ApiResponse<TT>
        {
            bool first = true;
            bool retry = true;
            Exception lastException = null;
            T result = default(T);

            int trial = 0;

            while (trial < MAX_RETRIES && retry)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    // The backoff uses trial as it stands before this attempt: trial 1 waits 500
                    // ms, 2 waits 1000, 3 waits 2000 and 4 waits 4000. After a 202, trial is still
                    // 0, so the wait is 500 * 2^-1 = 250 ms on top of the Retry-After delay
                    // already taken.
                    await Task.Delay(Convert.ToInt32(RETRY_DELAY_MILLISECONDS * Math.Pow(2.0, trial - 1)));
                }
                try
                {
                    result = await method.Invoke();
                    // Reset on every reply so an earlier HTTP failure is not rethrown once a later
                    // attempt gets through.
                    lastException = null;
                    switch (result.StatusCode)
                    {
                        case 202: // accepted
                            // The wait defaults to 1 second when the header is absent; a present
                            // but non-numeric header makes int.TryParse write 0, so no wait
                            // occurs.
                            int retryAfter = 1;
                            if (result.Headers.TryGetValue(RETRY_AFTER_HEADER, out string retryAfterStr))
                            {
                                int.TryParse(retryAfterStr, out retryAfter);
                            }

                            await Task.Delay(retryAfter * 1000);
                            // A 202 keeps the loop going without counting toward MAX_RETRIES.
                            retry = true;

                            break;
                        case 420: // too many requests
                        case 429: // too many requests
                            // Same header handling as for 202: Retry-After 3 waits 3000 ms, then
                            // the loop's backoff also applies, so a 429 at trial 0 leads to 3000
                            // ms plus 500 ms before the next attempt.
                            retryAfter = 1;
                            if (result.Headers.TryGetValue(RETRY_AFTER_HEADER, out string retryAfterStr2))
                            {
                                int.TryParse(retryAfterStr2, out retryAfter);
                            }

                            await Task.Delay(retryAfter * 1000);
                            // Counted, so after five 420/429 replies in a row the loop ends and
                            // the last reply is returned rather than thrown, and callers map it to
                            // TooManyRequests.
                            trial++;
                            retry = true;

                            break;
                        case 502: // bad gateway
                        case 503: // service unavailable
                        case 504: // gateway timeout
                            // Gateway and availability errors are retried with backoff only,
                            // without reading Retry-After; when the counted attempts run out, the
                            // last reply maps to ServerUnavailable.
                            trial++;
                            retry = true;

                            break;
                        default:
                            // Any other status, success or client error, ends the loop and is
                            // returned as is.
                            retry = false;

                            break;
                    }
                }
                catch (System.Net.Http.HttpRequestException httpEx)
                {
                    // The exception is kept so that, if all five counted attempts fail this way,
                    // it is rethrown; the public methods catch neither HttpRequestException nor
                    // Exception, so it reaches their callers.
                    lastException = httpEx;
                    trial++;
                    retry = true;
                }
                catch (AggregateException agHttpEx)
                {
                    // Retried only when at least one inner exception is an HttpRequestException;
                    // once retry turns true the loop leaves it true.
                    retry = false;
                    lastException = agHttpEx;

                    foreach (Exception ex in agHttpEx.InnerExceptions)
                    {
                        if (!retry)
                        {
                            retry = ex is System.Net.Http.HttpRequestException;
                        }
                    }
                    // Counted whether or not a retry follows; when retry is false the loop ends
                    // and the AggregateException is rethrown to the caller's HandleApiExceptions.
                    trial++;
                    continue;
                }
                catch (Exception ex)
                {
                    // Any other exception stops retrying at once and is rethrown after the loop;
                    // the public methods' ApiException catch handles it when it is one.
                    lastException = ex;
                    retry = false;
                }
            }

            if (lastException != null)
            {
                // lastException is null after any reply, so a thrown exception means the final
                // attempt itself failed.
                throw lastException;
            }

            // May be a 429 or 5xx reply when the counted attempts run out, so callers read its
            // status rather than assume success.
            return result;
        }

        /// <summary>
        /// Passes each ApiException inside an AggregateException to ProcessApiException and reports
        /// whether any was found. With several ApiExceptions, each call overwrites the result's
        /// fields, so the last one wins; non-API inner exceptions are ignored when at least one
        /// ApiException is present.
        /// </summary>
        private bool HandleApiExceptions(AggregateException agEx, Result result)
        {
            bool handled = false;

            foreach (Exception ex in agEx.InnerExceptions)
            {
                if (ex is ApiException apiEx)
                {
                    ProcessApiException(apiEx, result);
                    handled = true;
                }
            }

            return handled;
        }

        /// <summary>
        /// Turns an ApiException into result fields. For 400, 401, 403, 404 and 422 it parses the
        /// error body into ErrorCode and ErrorDetails, and for any other code it sets neither; in
        /// all cases it sets CorrelationId from LastResponseHeader and OrgResult from the error
        /// code.
        /// </summary>
        private void ProcessApiException(ApiException apiEx, Result result)
        {
            switch (apiEx.ErrorCode)
            {
                case 400: // bad request
                case 401: // unauthorized
                case 403: // forbidden
                case 404: // not found
                case 422: // not processable
                    {
                        try
                        {
                            // ErrorContent is parsed as JSON; a plain-text body makes Newtonsoft
                            // throw, which sends control to the fallback below.
                            ErrorResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResponse>(apiEx.ErrorContent);
                            ConvertErrorResponse(response, result);
                        }
                        catch (Exception)
                        {
                            // Fallback example: a 404 whose body is Not Found yields ErrorCode 404
                            // and one detail with Code 404 and the raw body in Field.
                            result.ErrorCode = apiEx.ErrorCode.ToString();
                            result.ErrorDetails = new List<ErrorDetail>();
                            ErrorDetail errorDetail = new ErrorDetail()
                            {
                                Code = apiEx.ErrorCode.ToString(),
                                Field = apiEx.ErrorContent
                            };
                            result.ErrorDetails.Add(errorDetail);
                        }

                        break;
                    }
                // These codes, like any unlisted one, leave ErrorCode and ErrorDetails as they
                // were.
                case 420: // too many requests
                case 429: // too many requests
                case 500: // internal server error
                case 502: // bad gateway
                case 503: // service unavailable
                case 504: // gateway timeout
                default:
                    {
                        break;
                    }
            }

            // Uses the headers captured by LastHeaderExceptionFactory; if the factory was never
            // called for this request, the property is still null from the method's reset and
            // CorrelationId becomes null.
            result.CorrelationId = GetCorrelationId(LastResponseHeader);
            // An ApiException whose ErrorCode is 0 maps to Timeout through the same table as
            // returned replies.
            result.OrgResult = ConvertBridgeResult(apiEx.ErrorCode);
        }

        /// <summary>
        /// Returns the correlation header value, or null when the dictionary is null or lacks the
        /// key; matching follows the dictionary's own comparer.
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

        /// <summary>
        /// Headers of the most recent response passed to LastHeaderExceptionFactory, shared by
        /// every method of this instance; each method clears it before its request and
        /// ProcessApiException reads it, so interleaved calls on one instance see whichever
        /// response set it last.
        /// </summary>
        private IDictionary<string, string> LastResponseHeader { get; set; }

        /// <summary>
        /// Exception factory hooked into each client. It copies the response headers into a new
        /// dictionary keyed by header name, joining each value with commas, and then defers to the
        /// client's default factory so the exception it returns is unchanged.
        /// </summary>
        private Exception LastHeaderExceptionFactory(string methodName, IRestResponse response)
        {
            LastResponseHeader = response.Headers.ToDictionary(
                x => x.Name,
                x => string.Join(",", x.Value)
            );

            return Sage.OrgService.Client.Configuration.DefaultExceptionFactory(methodName, response);
        }
    }
}
