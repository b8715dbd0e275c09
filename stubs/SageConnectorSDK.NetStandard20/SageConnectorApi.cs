// Stand-in for the connector SDK's REST client (SageConnectorSDK.NetStandard20, a private package no registry serves):
// the calls 069 makes, as JSON:API requests to the connector's base address (the program's EnvironmentURL.* setting):
//   POST  datasets/{dataSetId}/syncs                 create an empty sync (answers the sync and its attachment)
//   GET   datasets/{dataSetId}/syncs/{id}?fields=..  retrieve one
//   PATCH datasets/{dataSetId}/syncs/{id}            finish one (link the uploaded attachment)
//   GET   datasets/{dataSetId}/syncs?filter=..       query some
//   POST  datasets/{dataSetId}/events                observability event
//   PUT   <attachment upload URL>                    the zip itself
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SageConnectorSDK.NetStandard20.Enums;
using SageConnectorSDK.NetStandard20.Messages;
using SageConnectorSDK.NetStandard20.Models;

namespace SageConnectorSDK.NetStandard20
{
    public class SageConnectorApiError
    {
        public string Title { get; set; }
        public string Content { get; set; }
    }

    public class SageConnectorApiResponse<T>
    {
        public bool Success { get; set; }
        public HttpStatusCode Status { get; set; }
        public T Value { get; set; }
        public SageApiErroredModel<Error> ApiError { get; set; }
        public SageConnectorApiError Error { get; set; }
    }

    public class SageConnectorApi
    {
        internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        private static readonly HttpClient Http = new HttpClient();

        private SageConnectorApi(string environment, string baseUrl)
        {
            Environment = environment;
            BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            Sync = new SyncApi(this);
            Observability = new ObservabilityApi(this);
        }

        public string Environment { get; private set; }
        public string BaseUrl { get; private set; }
        public string BearerToken { get; private set; }
        public SyncApi Sync { get; private set; }
        public ObservabilityApi Observability { get; private set; }

        public static SageConnectorApi WithEnvironment(string environment, string baseUrl)
        {
            return new SageConnectorApi(environment, baseUrl);
        }

        public SageConnectorApi WithBearerToken(string token)
        {
            BearerToken = token;
            return this;
        }

        internal async Task<SageConnectorApiResponse<T>> Send<T>(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, BaseUrl + path);
            if (!string.IsNullOrEmpty(BearerToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", BearerToken);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body, Json), Encoding.UTF8, "application/vnd.api+json");
            using (HttpResponseMessage response = await Http.SendAsync(request).ConfigureAwait(false))
            {
                string text = response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                var result = new SageConnectorApiResponse<T> { Success = response.IsSuccessStatusCode, Status = response.StatusCode };
                if (result.Success)
                {
                    result.Value = JsonConvert.DeserializeObject<T>(text, Json);
                }
                else
                {
                    try { result.ApiError = JsonConvert.DeserializeObject<SageApiErroredModel<Error>>(text, Json); }
                    catch (JsonException) { }
                    result.Error = new SageConnectorApiError { Title = response.ReasonPhrase, Content = text };
                }
                return result;
            }
        }

        internal static async Task<bool> Put(string uri, HttpContent content)
        {
            try
            {
                using (HttpResponseMessage response = await Http.PutAsync(uri, content).ConfigureAwait(false))
                    return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class SyncApi
    {
        private readonly SageConnectorApi api;

        internal SyncApi(SageConnectorApi api)
        {
            this.api = api;
        }

        public Task<SageConnectorApiResponse<SyncResponseMessage>> CreateEmptySync(Guid dataSetId, SyncRequestMessage request)
        {
            return api.Send<SyncResponseMessage>(HttpMethod.Post, "datasets/" + dataSetId + "/syncs", request);
        }

        public Task<SageConnectorApiResponse<RetrieveSyncResponseMessage>> RetrieveSync(Guid dataSetId, Guid syncId, string selectFields = null)
        {
            string query = string.IsNullOrEmpty(selectFields) ? string.Empty : "?fields=" + Uri.EscapeDataString(selectFields);
            return api.Send<RetrieveSyncResponseMessage>(HttpMethod.Get, "datasets/" + dataSetId + "/syncs/" + syncId + query, null);
        }

        public Task<SageConnectorApiResponse<SyncResponseMessage>> UpdateSync(Guid dataSetId, UpdateSyncRequestModel request)
        {
            return api.Send<SyncResponseMessage>(new HttpMethod("PATCH"), "datasets/" + dataSetId + "/syncs/" + request.Data.Id, request);
        }

        public Task<SageConnectorApiResponse<QuerySyncsResponseMessage>> QuerySyncs(Guid dataSetId, string filter)
        {
            return api.Send<QuerySyncsResponseMessage>(HttpMethod.Get, "datasets/" + dataSetId + "/syncs?filter=" + Uri.EscapeDataString(filter ?? string.Empty), null);
        }

        public Task<bool> UploadZipFile(string requestUri, HttpContent content)
        {
            return SageConnectorApi.Put(requestUri, content);
        }
    }

    public class ObservabilityApi
    {
        private readonly SageConnectorApi api;

        internal ObservabilityApi(SageConnectorApi api)
        {
            this.api = api;
        }

        public Task<SageConnectorApiResponse<JsonApiDataModel<CreateEventMessage>>> CreateObservability(Guid dataSetId, JsonApiDataModel<CreateEventMessage> model)
        {
            return api.Send<JsonApiDataModel<CreateEventMessage>>(HttpMethod.Post, "datasets/" + dataSetId + "/events", model);
        }
    }
}

namespace SageConnectorSDK.NetStandard20.ApiRequest
{
    /// <summary>Builds the request bodies of the sync calls.</summary>
    public static class SyncRequest
    {
        public static Task<SyncRequestMessage> CreateEmptySyncMessage(string syncType)
        {
            return Task.FromResult(new SyncRequestMessage
            {
                Data = new SyncRequestData { Type = "SyncTask", Attributes = new SyncRequestAttributes { SyncType = syncType } }
            });
        }

        public static Task<UpdateSyncRequestModel> CreateUpdateSyncMessage(string syncId, string attachmentId)
        {
            return Task.FromResult(new UpdateSyncRequestModel
            {
                Data = new UpdateSyncData
                {
                    Id = syncId,
                    Type = "SyncTask",
                    Attributes = new UpdateSyncAttributes { Status = SyncStatus.Pending.ToString() },
                    Relationships = new UpdateSyncRelationships { Attachment = new JsonApiRelationship { Data = new JsonApiResourceHead { Id = attachmentId, Type = "Attachment" } } }
                }
            });
        }
    }
}
