// Connected-bridge REST client class UsersApi (generated client code missing from the first commit).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Sage.ConnectedBridge.Client;
using Sage.ConnectedBridge.Model;

namespace Sage.ConnectedBridge.Api
{
    public partial class UsersApi : IApiAccessor
    {
        public UsersApi(Configuration configuration = null)
        {
            Configuration = configuration ?? new Configuration();
            ExceptionFactory = Configuration.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public Task<ApiResponse<ResponseModel1>> V1ProvisionUserAsyncWithHttpInfo(RequestModel4 body, string xIdempotencyKey)
        {
            if (body == null)
                throw new ApiException(400, "Missing required parameter 'body' when calling UsersApi->V1ProvisionUser");
            if (xIdempotencyKey == null)
                throw new ApiException(400, "Missing required parameter 'xIdempotencyKey' when calling UsersApi->V1ProvisionUser");
            return ApiClient.CallAsync<ResponseModel1>(Configuration, ExceptionFactory, "V1ProvisionUser", Method.POST, "v1/users/provision",
                new Dictionary<string, object> {  },
                new Dictionary<string, object> {  },
                new Dictionary<string, string> { { "X-Idempotency-Key", xIdempotencyKey } },
                body);
        }

        public Task<ApiResponse<List<InlineResponse2003>>> GetV1UsersAsyncWithHttpInfo(string email = null, string externalId = null, string externalSource = null, string platform = null)
        {
            return ApiClient.CallAsync<List<InlineResponse2003>>(Configuration, ExceptionFactory, "GetV1Users", Method.GET, "v1/users",
                new Dictionary<string, object> {  },
                new Dictionary<string, object> { { "email", email }, { "externalId", externalId }, { "externalSource", externalSource }, { "platform", platform } },
                new Dictionary<string, string> {  },
                null);
        }

    }
}
