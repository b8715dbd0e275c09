// Connected-bridge REST client class AccountsApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.ConnectedBridge.Client;
using Sage.ConnectedBridge.Model;

namespace Sage.ConnectedBridge.Api
{
    public partial class AccountsApi : IApiAccessor
    {
        public AccountsApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<V4ProvisionAccountResponseModel>> V4ProvisionAccountAsyncWithHttpInfo(string xIdempotencyKey, V4ProvisionAccountRequestModel body)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountsApi->V4ProvisionAccount");
            if (body == null)
                throw new ApiException(400, "Missing required parameter 'body' when calling AccountsApi->V4ProvisionAccount");
            return ApiClient.CallAsync<V4ProvisionAccountResponseModel>(Configuration, ExceptionFactory, "V4ProvisionAccount", Method.POST, "v4/accounts/provision",
                new Dictionary<string, object> {  },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<V3ProvisionAccountResponseModel>> V3ProvisionAccountAsyncWithHttpInfo(string xIdempotencyKey, V3ProvisionAccountRequestModel body)
        {
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling AccountsApi->V3ProvisionAccount");
            if (body == null)
                throw new ApiException(400, "Missing required parameter 'body' when calling AccountsApi->V3ProvisionAccount");
            return ApiClient.CallAsync<V3ProvisionAccountResponseModel>(Configuration, ExceptionFactory, "V3ProvisionAccount", Method.POST, "v3/accounts/provision",
                new Dictionary<string, object> {  },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<V1GetAccountOwnerResponseModel>> V1GetAccountOwnerByBackOfficeAsyncWithHttpInfo(string backOfficeSource, string backOfficeId)
        {
            if (backOfficeSource == null)
                throw new ApiException(400, "Missing required parameter 'backOfficeSource' when calling AccountsApi->V1GetAccountOwnerByBackOffice");
            if (backOfficeId == null)
                throw new ApiException(400, "Missing required parameter 'backOfficeId' when calling AccountsApi->V1GetAccountOwnerByBackOffice");
            return ApiClient.CallAsync<V1GetAccountOwnerResponseModel>(Configuration, ExceptionFactory, "V1GetAccountOwnerByBackOffice", Method.GET, "v1/accounts/owner/{backOfficeSource}/{backOfficeId}",
                new Dictionary<string, object> { { "backOfficeSource", backOfficeSource }, { "backOfficeId", backOfficeId } },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> {  },
                null);
        }

    }
}
