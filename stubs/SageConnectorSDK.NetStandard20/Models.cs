// Stand-in for the connector SDK's JSON:API models and messages (SageConnectorSDK.NetStandard20, a private package
// no registry serves): only the types and members 069 (Sage.Zenvato.Network.DataCollector) uses.
using System;
using Newtonsoft.Json;

namespace SageConnectorSDK.NetStandard20.Enums
{
    /// <summary>A sync task's state, as the connector names it (stored locally as a byte).</summary>
    public enum SyncStatus : byte
    {
        NOT_APPLICABLE,
        NotInProgress,
        Pending,
        Processing,
        PROCESSING_COMPLETE,
        Completed,
        FullComplete,
        Reconciled,
        Failed,
        ResetCancelled
    }

    public enum SyncType : ushort
    {
        FULL,
        DELTA
    }

    public enum SyncMode : ushort
    {
        DATA
    }
}

namespace SageConnectorSDK.NetStandard20.Models
{
    public class MetaDataDetails
    {
        public string ConnectorVersion { get; set; }
        public string ModelVersion { get; set; }
        public string SDKVersion { get; set; }
        public bool Validated { get; set; }
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
    }

    public class JsonApiResourceHead
    {
        public string Id { get; set; }
        public string Type { get; set; }
    }

    public class JsonApiRelationship
    {
        public JsonApiResourceHead Data { get; set; }
    }

    public class JsonApiDataModel<T>
    {
        public T Data { get; set; }
    }

    /// <summary>An error the connector answers with (JSON:API error object).</summary>
    public class Error
    {
        public string Status { get; set; }
        public string Title { get; set; }
        public string Detail { get; set; }
    }

    public class SageApiErroredModel<T>
    {
        public T[] Errors { get; set; }
    }

    public class UpdateSyncAttributes
    {
        public string Status { get; set; }
    }

    public class UpdateSyncRelationships
    {
        public JsonApiRelationship Attachment { get; set; }
    }

    public class UpdateSyncData : JsonApiResourceHead
    {
        public UpdateSyncAttributes Attributes { get; set; }
        public UpdateSyncRelationships Relationships { get; set; }
    }

    /// <summary>Finishes a sync: its uploaded attachment is linked and the sync is put forward for processing.</summary>
    public class UpdateSyncRequestModel : JsonApiDataModel<UpdateSyncData>
    {
    }

    public class LogAttributesModel
    {
        public string Detail { get; set; }
        public string Severity { get; set; }
        public string Timestamp { get; set; }
    }

    public class EventIncludeLog : JsonApiResourceHead
    {
        public LogAttributesModel Attributes { get; set; }
    }

    public class EventAttributesTypeModel
    {
        public string EventType { get; set; }
        public EventIncludeLog[] Logs { get; set; }
    }

    public class EventRelationshipModel
    {
        public JsonApiResourceHead SyncTask { get; set; }
    }
}

namespace SageConnectorSDK.NetStandard20.Messages
{
    using SageConnectorSDK.NetStandard20.Models;

    public class SyncRequestAttributes
    {
        public string SyncType { get; set; }
    }

    public class SyncRequestData
    {
        public string Type { get; set; }
        public SyncRequestAttributes Attributes { get; set; }
    }

    public class SyncRequestMessage
    {
        public SyncRequestData Data { get; set; }
        public MetaDataDetails Meta { get; set; }
    }

    public class SyncAttributes
    {
        public string Status { get; set; }
        public string SyncType { get; set; }
        public string Details { get; set; }
    }

    public class SyncRelationships
    {
        public JsonApiRelationship Attachment { get; set; }
    }

    public class SyncData : JsonApiResourceHead
    {
        public SyncAttributes Attributes { get; set; }
        public SyncRelationships Relationships { get; set; }
    }

    /// <summary>A sync task; Included holds its related resources (the attachment to upload into) as JSON.</summary>
    public class SyncResponseMessage
    {
        public SyncData Data { get; set; }
        public object[] Included { get; set; }
    }

    public class RetrieveSyncResponseMessage : SyncResponseMessage
    {
    }

    public class QuerySyncResponseMessage : SyncData
    {
    }

    public class QuerySyncsResponseMessage
    {
        public QuerySyncResponseMessage[] Data { get; set; }
    }

    public class AttachmentAttributes
    {
        public Uri UploadUrl { get; set; }
    }

    public class AttachmentMessage : JsonApiResourceHead
    {
        public AttachmentAttributes Attributes { get; set; }
    }

    public class CreateEventMessage
    {
        public string Type { get; set; }
        public EventAttributesTypeModel Attributes { get; set; }
        public EventRelationshipModel Relationships { get; set; }
    }
}
