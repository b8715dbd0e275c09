/*
 * Wraps the Sage connector sync and observability endpoints for a data set. Every call builds a
 * new API client from the ConfigHelper environment, and all except UploadZipFile add a bearer
 * token from Company.Instance. Results are reported through SendObservabilityRequest: successes
 * carry the serialized response at Info severity, and failures carry the API error at Error
 * severity. A 401 or 403 from any authenticated call sets the shared reauthorization flag in
 * SageNetworkModel. The event labels name the stages "Sync Started", "Zip Created" and "Zip Sent",
 * but the code does not enforce any call order.
 */
using SageConnectorSDK.NetStandard20;
using SageConnectorSDK.NetStandard20.Messages;
using SageConnectorSDK.NetStandard20.Models;
using Sage.Zenvato.Network.DataCollector.Extensions;
using Sage.Zenvato.Network.DataCollector.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;
using Sage.Zenvato.BusinessLogic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Sage.Zenvato.BusinessLogic.SageNetwork;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    static class SyncService
    {
        /// <summary>
        /// Sets the flag only to true and only for 401 or 403. Other statuses leave it unchanged,
        /// and it is never cleared here.
        /// </summary>
        private static void EnsureSageNetworkNeedsReAuth(HttpStatusCode status)
        {
            if (status == HttpStatusCode.Unauthorized || status == HttpStatusCode.Forbidden)
            {
                SageNetworkModel.SetReauthorizationNeeded(true);
            }
        }

        /// <summary>
        /// Returns null on failure, so callers must check for null before using the sync.
        /// </summary>
        public static async Task<SyncResponseMessage> CreateEmptySync(Guid dataSetId, SyncRequestMessage syncRequest)
        {
            SyncResponseMessage serverResponse = null; 
            var sageConnectorApi = SageConnectorApi.WithEnvironment(ConfigHelper.Environment, ConfigHelper.EnvironmentUrl)
                .WithBearerToken(Zenvato.BusinessLogic.Company.Instance.GetAccessToken());

            // Overwrites any Meta already on the caller's request object, which is changed in
            // place.
            syncRequest.Meta = MetaDataHelper.GenerateMetaData(true);
            var result = await sageConnectorApi.Sync.CreateEmptySync(dataSetId, syncRequest);

            if (result.Success)
            {
                // On success, Value.Data.Id is used directly without a null check.
                await SendObservabilityRequest(result.Value.Data.Id, dataSetId, "SyncTaskEvent", "Sync Started", syncResponse: result.Value);
                serverResponse = result.Value;
            }
            else
            {
                EnsureSageNetworkNeedsReAuth(result.Status);
                // The null-conditional chain allows for a missing Value on failure. In that case
                // the event is sent with a null sync id.
                await SendObservabilityRequest(result.Value?.Data?.Id, dataSetId, "SyncTaskEvent", "Other", errorResponse: result.ApiError);
                serverResponse = null;
            }
            // Logs on both paths. A null Value serializes as the text null.
            SageNetworkLogFile.Instance.Debug(System.Text.Json.JsonSerializer.Serialize(result.Value));
            return serverResponse;
        }

        /// <summary>
        /// Unlike CreateEmptySync, returns the raw response, so the caller inspects Success and
        /// Value itself. Only the Details fields are requested.
        /// </summary>
        public static async Task<SageConnectorApiResponse<RetrieveSyncResponseMessage>> GetSyncTask(Guid syncTaskId, Guid dataSetId)
        {
            var sageConnectorApi = SageConnectorApi.WithEnvironment(ConfigHelper.Environment, ConfigHelper.EnvironmentUrl)
                .WithBearerToken(Zenvato.BusinessLogic.Company.Instance.GetAccessToken());
            var result = await sageConnectorApi.Sync.RetrieveSync(dataSetId, syncTaskId, selectFields: "Details");
            SageNetworkLogFile.Instance.Debug(System.Text.Json.JsonSerializer.Serialize(result.Value));

            if (!result.Success)
            {
                EnsureSageNetworkNeedsReAuth(result.Status);
                await SendObservabilityRequest(result.Value?.Data?.Id, dataSetId, "SyncTaskEvent", "Other", errorResponse: result.ApiError);
            }

            return result;
        }

        /// <summary>
        /// Reduces the response to its Success flag; the returned sync body is used only for the
        /// event.
        /// </summary>
        public static async Task<bool> UpdateSyncTask(Guid dataSetId, UpdateSyncRequestModel data)
        {
            var sageConnectorApi = SageConnectorApi.WithEnvironment(ConfigHelper.Environment, ConfigHelper.EnvironmentUrl)
                .WithBearerToken(Zenvato.BusinessLogic.Company.Instance.GetAccessToken());

            var result = await sageConnectorApi.Sync.UpdateSync(dataSetId, data);

            if (result.Success)
            {
                await SendObservabilityRequest(result.Value.Data.Id, dataSetId, "SyncTaskEvent", "Zip Sent", syncResponse: result.Value);
            }
            else
            {
                EnsureSageNetworkNeedsReAuth(result.Status);
                await SendObservabilityRequest(result.Value?.Data?.Id, dataSetId, "SyncTaskEvent", "Other", errorResponse: result.ApiError);
            }

            return result.Success;
        }

        public static async Task<QuerySyncResponseMessage[]> QuerySyncTasks(Guid dataSetId, Guid[] serverKeys)
        {
            var sageConnectorApi = SageConnectorApi.WithEnvironment(ConfigHelper.Environment, ConfigHelper.EnvironmentUrl).WithBearerToken(Company.Instance.GetAccessToken());

            // Builds a filter such as "Id eq 'a' or Id eq 'b'" for two keys. Each Guid goes
            // through Append(object), so it uses the hyphenated default format. A null or empty
            // key array leaves the filter as an empty string.
            StringBuilder filter = new StringBuilder();
            for (int i = 0; serverKeys != null && i < serverKeys.Length; i++)
            {
                if (i > 0)
                {
                    filter.Append(" or ");
                }
                filter.Append("Id eq '");
                filter.Append(serverKeys[i]);
                filter.Append("'");
            }

            var result = await sageConnectorApi.Sync.QuerySyncs(dataSetId, filter.ToString());
            if (result.Success)
            {
                return result.Value.Data;
            }
            else
            {
                EnsureSageNetworkNeedsReAuth(result.Status);
                // Replaces null with an empty array so the warning line cannot throw.
                Guid[] loggedKeys = serverKeys ?? new Guid[0];
                SageNetworkLogFile.Instance.Warning($"QuerySyncTasks FAILED dataSetId: {dataSetId} ServerKeysCount: {loggedKeys.Count()} syncs [{String.Join(", ", loggedKeys)}]");
                // Failure returns an empty array rather than null. To callers it looks the same as
                // "no matching syncs"; only the log records the failure.
                return new QuerySyncResponseMessage[0];
            }
        }

        public static async Task<bool> UploadZipFile(string requestUri, Stream fileStream, Guid datasetId, string syncId)
        {
            // No bearer token is attached for this upload, so this call never triggers the
            // reauthorization check.
            var sageConnectorApi = SageConnectorApi.WithEnvironment(ConfigHelper.Environment, ConfigHelper.EnvironmentUrl);

            // Wraps the caller's stream; it is neither copied nor disposed here.
            var content = new StreamContent(fileStream);

            var result = await sageConnectorApi.Sync.UploadZipFile(requestUri, content);

            if (result)
            {
                // syncId is passed through as the event and sync task id, and the status text
                // becomes the event detail.
                await SendObservabilityRequest(syncId, datasetId, "SyncTaskEvent", "Zip Created", onboardingStatus: "Zip uploaded successful");
            }
            else
            {
                await SendObservabilityRequest(syncId, datasetId, "SyncTaskEvent", "Other", onboardingStatus: "Zip upload failed");
            }

            return result;
        }

        /// <summary>
        /// Never throws: every exception is logged and swallowed, so a failed event cannot break
        /// the sync step that called it. The detail text is chosen in order of precedence:
        /// syncResponse, then errorResponse, then onboardingStatus. Only errorResponse raises the
        /// severity to Error. For example, a failed UpdateSyncTask passes errorResponse and
        /// produces an Error event.
        /// </summary>
        public static async Task SendObservabilityRequest(string currentSyncId, Guid datasetId, string attributeType, string logType, SyncResponseMessage syncResponse = null, SageApiErroredModel<Error> errorResponse = null, string onboardingStatus = null)
        {
            SageNetworkLogFile.Instance.Debug($"CreateObservabilityRequest datasetId {datasetId} attributeType {attributeType} logType {logType}");
            try
            {
                // Serializes the properties with camelCase names.
                var jsonSettings = new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver()
                };

                string jsonString = string.Empty;
                string severity = "Info";
                if (syncResponse != null)
                {
                    jsonString = JsonConvert.SerializeObject(syncResponse, jsonSettings);
                }
                else if (errorResponse != null)
                {
                    jsonString = JsonConvert.SerializeObject(errorResponse, jsonSettings);
                    severity = "Error";
                }
                else
                {
                    // onboardingStatus may be null, which leaves Detail null.
                    jsonString = onboardingStatus;
                }

                var eventLogInclude = new List<EventIncludeLog>();
                // The timestamp comes from DateTime.ToString(), so its format follows the current
                // culture.
                var syncStartedLog = new EventIncludeLog
                {
                    Id = currentSyncId,
                    Type = logType,
                    Attributes = new LogAttributesModel
                    {
                        Detail = jsonString,
                        Severity = severity,
                        Timestamp = DateTime.UtcNow.ToString()
                    }
                };
                eventLogInclude.Add(syncStartedLog);

                var attributes = new EventAttributesTypeModel
                {
                    EventType = attributeType,
                    Logs = eventLogInclude.ToArray()
                };

                // Links the event to its sync task through the same id as the log entry.
                var relationship = new EventRelationshipModel
                {
                    SyncTask = new JsonApiResourceHead
                    {
                        Id = currentSyncId,
                        Type = "SyncTask"
                    }
                };

                var observability = new CreateEventMessage
                {
                    Type = "Event",
                    Attributes = attributes,
                    Relationships = relationship
                };

                var model = new JsonApiDataModel<CreateEventMessage>
                {
                    Data = observability
                };

                var sageConnectorApi = SageConnectorApi.WithEnvironment(ConfigHelper.Environment, ConfigHelper.EnvironmentUrl)
                .WithBearerToken(Zenvato.BusinessLogic.Company.Instance.GetAccessToken());
                // Token retrieval and the HTTP call are both inside the try block, so their
                // failures also end up in the catch.
                var result = await sageConnectorApi.Observability.CreateObservability(datasetId, model);
                
                if (!result.Success)
                {
                    EnsureSageNetworkNeedsReAuth(result.Status);
                    SageNetworkLogFile.Instance.Warning($"CreateObservabilityRequest FAILED datasetId {datasetId} attributeType {attributeType} logType {logType} error: {result.Error.Title} {result.Error.Content}");
                }
            }
            catch (Exception ex)
            {
                SageNetworkLogFile.Instance.Error($"CreateObservabilityRequest EXCEPTION datasetId {datasetId} attributeType {attributeType} logType {logType} exception: {ex}");
            }
        }
    }
}
