using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using Sage.DALRONO.RALNONO.Framework.Common;

using HttpStatusCode = System.Net.HttpStatusCode;

namespace Sage.Collaboration.Common.WebContracts
{
    /// <summary>
    /// List of users in a PU Dataset
    /// </summary>
    [DataContract]
    public class DatasetUserCollection
    {
        /// <summary>
        /// The setter is private, so this list is filled only by deserialization.
        /// </summary>
        [DataMember(Name = "$resources", EmitDefaultValue = false)]
        public List<DatasetUser> users { get; private set; }
    }

    /// <summary>
    /// A user that's part of the Dataset Collection
    /// </summary>
    [DataContract]
    public class DatasetUser
    {
        /// <summary>
        /// Unique id of dataset user. 
        /// </summary>
        [DataMember(Name = "$uuid", EmitDefaultValue = false)]
        public string UUID { get; private set; }

        /// <summary>
        /// User name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; private set; }

        /// <summary>
        /// User's email
        /// </summary>
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; private set; }

        /// <summary>
        /// User's roles. Can be any one of these 
        /// members of the UserRole enum
        /// </summary>
        [DataMember(Name = "role", EmitDefaultValue = false)]
        public UserRole Role { get; private set; }

        /// <summary>
        /// Type of user.
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public UserType Type { get; private set; }

        /// <summary>
        /// Unique id of this user used for tracking. 
        /// </summary>
        [DataMember(Name = "identityId", EmitDefaultValue = false)]
        public string IdentityId { get; private set; }

        /// <summary>
        /// Created time. 
        /// </summary>
        [DataMember(Name = "created", EmitDefaultValue = false)]
        public string Created { get; private set; }

        /// <summary>
        /// Last updated time. 
        /// </summary>
        [DataMember(Name = "updated", EmitDefaultValue = false)]
        public string Updated { get; private set; }

        /// <summary>
        /// Determines whether a user has been configured to use the 
        /// service. Only ENABLED users can use the service.
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false)]
        public bool HasCollaborationAccess { get; private set; }
    }

    // Domain specific classes
    /// <summary>
    /// Register Identity request class.
    /// </summary>
    public class BeginRegisterIdentity
    {
        /// <summary>
        /// Tracking id to identify user. If the register identity is asynchronous, then tracking id will be returned 
        /// </summary>
        [DataMember(Name = "trackingID", IsRequired = true)]
        public string TrackingID { get; set; }
    }

    /// <summary>
    /// Register Identity Track result
    /// </summary>
    public class RegisterIdentityTracking
    {
        /// <summary>
        /// Getting error status of register identity
        /// </summary>
        [DataMember(Name = "status", IsRequired = true)]
        public int Status { get; set; }
    }

    /// <summary>
    /// Children
    /// </summary>
    [DataContract]
    public class Children
    {
        /// <summary>
        /// Root dataset uuid
        /// </summary>
        [DataMember(Name = "root")]
        public string Root { get; set; }

        /// <summary>
        /// Child scopes/containers.
        /// </summary>
        [DataMember(Name = "scopes")]
        public List<string> Scopes { get; set; }
    }

    /// <summary>
    /// This type represents a Client Request from the SSF. 
    /// </summary>
    [DataContract]
    public class ClientRequest
    {
        /// <summary>
        /// The parameterless constructor is kept so the object can be built before its properties
        /// are set.
        /// </summary>
        public ClientRequest()
        {
        }

        public ClientRequest(string title, int priorityLevel, Dictionary<string, string> properties)
        {
            Title = title;
            PriorityLevel = priorityLevel;
            Properties = properties;
        }

        /// <summary>
        /// Client title
        /// </summary>
        [DataMember(Name = "$title", EmitDefaultValue = false)]
        public string Title { get; set; }

        /// <summary>
        /// ClientRequest priority. Must have a value between 0 (lowest) and 100 (highest).
        /// </summary>
        [DataMember(Name = "priorityLevel", EmitDefaultValue = true)]
        public int PriorityLevel { get; set; }

        /// <summary>
        /// Dictionary of name value pair properites associated with the request.
        /// </summary>
        [DataMember(Name = "$properties", EmitDefaultValue = false)]
        public Dictionary<string, string> Properties { get; set; }

        #region Framework calls

        /// <summary>
        /// Event that will be called after serialization performed
        /// </summary>
        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            // This runs after the JSON is already written, so an out-of-range priority throws only
            // after the output exists; the serializers shown swallow the exception and return
            // null.
            if (PriorityLevel < 0 || PriorityLevel > 100)
            {
                throw new ArgumentOutOfRangeException("Invalid priority level. Must be between 0 and 100.");
            }
        }

        #endregion Framework calls
    }

    /// <summary>
    /// This type represents a Client from the SSF. Operation and Owner 
    /// are read only.
    /// </summary>
    [DataContract]
    public class Client
    {
        /// <summary>
        /// Client uuid
        /// </summary>
        [DataMember(Name = "$uuid", IsRequired = true)]
        public string UUID { get; set; }

        /// <summary>
        /// Client title
        /// </summary>
        [DataMember(Name = "$title")]
        public string Title { get; set; }

        /// <summary>
        /// Client priority. Must have a value between 0 (lowest) and 100 (highest).
        /// </summary>
        [DataMember(Name = "priorityLevel")]
        public int PriorityLevel { get; set; }

        /// <summary>
        /// Dictionary of name value pair properites associated with the client.
        /// </summary>
        [DataMember(Name = "$properties")]
        public Dictionary<string, string> Properties { get; set; }

        /// <summary>
        /// Current Client operation
        /// </summary>
        [DataMember(Name = "operation")]
        public string Operation { get; set; }

        /// <summary>
        /// Credentials of the Client lock owner
        /// </summary>
        [DataMember(Name = "owner")]
        public string Owner { get; set; }

        /// <summary>
        /// Time of Client creation
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// Time of last update etc lock refresh
        /// </summary>
        [DataMember(Name = "updated")]
        public string Updated { get; set; }

        #region Framework calls

        /// <summary>
        /// Event that will be called after Deserialization performed
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // A server value outside 0..100 makes the whole deserialization fail; the serializers
            // shown return null for it.
            if (PriorityLevel < 0 || PriorityLevel > 100)
            {
                throw new ArgumentOutOfRangeException("Invalid priority level. Must be between 0 and 100.");
            }
        }

        #endregion Framework calls
    }

    /// <summary>
    /// Rebase Client Request
    /// </summary>
    [DataContract]
    public class ClientCollection
    {
        /// <summary>
        /// Client Collection
        /// </summary>
        [DataMember(Name = "$resources", IsRequired = true)]
        public List<Client> Clients { get; set; }
    }

    /// <summary>
    /// This type represents a Dataset Request from the SSF. Version is optional as a default will
    /// be assigned.
    /// </summary>
    [DataContract]
    public class DatasetRequest
    {
        /// <summary>
        /// The parameterless constructor is kept so the object can be built before its properties
        /// are set.
        /// </summary>
        public DatasetRequest()
        {
        }

        public DatasetRequest(string application, List<string> scopes, string title, string version, Dictionary<string, object> properties)
        {
            Application = application;
            Scopes = scopes;
            Title = title;
            Version = version;
            Properties = properties;
        }

        /// <summary>
        /// Application uuid.
        /// </summary>
        [DataMember(Name = "application", EmitDefaultValue = false)]
        public string Application { get; set; }

        /// <summary>
        /// Dataset's version
        /// </summary>
        [DataMember(Name = "version", EmitDefaultValue = false)]
        public string Version { get; set; }

        /// <summary>
        /// Dataset's title
        /// </summary>
        [DataMember(Name = "$title", EmitDefaultValue = false)]
        public string Title { get; set; }

        /// <summary>
        /// Dataset's owner identity
        /// </summary>
        [DataMember(Name = "owner", EmitDefaultValue = false)]
        public string Owner { get; set; }

        /// <summary>
        /// Dataset's scopes belong to
        /// </summary>
        [DataMember(Name = "scopes", EmitDefaultValue = false)]
        public List<string> Scopes { get; set; }

        /// <summary>
        /// Dataset's children
        /// </summary>
        [DataMember(Name = "children", EmitDefaultValue = false)]
        public List<Children> Children { get; set; }

        /// <summary>
        /// Dictionary of name value pair properites associated with the dataset.
        /// </summary>
        [DataMember(Name = "$properties", EmitDefaultValue = false)]
        public Dictionary<string, object> Properties { get; set; }

        #region Framework calls

        /// <summary>
        /// Event that will be called after Serialization performed
        /// </summary>
        [OnSerialized]
        internal void Validate(StreamingContext ctx)
        {
            // Owner is named in the log message but is not checked here; only Version and Title
            // are required.
            if (string.IsNullOrWhiteSpace(Version) || string.IsNullOrWhiteSpace(Title))
            {
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Framework, "Owner/Version/Title is missing from request object.");
                // This runs after serialization, so through the serializers shown the whole
                // request serializes to null.
                throw new InvalidOperationException("Invalid Request. Missing required attributes");
            }
        }

        #endregion Framework calls
    }

    /// <summary>
    /// This type represents a Dataset from the SSF. 
    /// </summary>
    [DataContract]
    public class Dataset
    {
        /// <summary>
        /// Dataset uuid
        /// </summary>
        [DataMember(Name = "$uuid", EmitDefaultValue = false)]
        public string UUID { get; set; }

        /// <summary>
        /// Application uuid
        /// </summary>
        [DataMember(Name = "application", EmitDefaultValue = false)]
        public string Application { get; set; }

        /// <summary>
        /// Dataset's version
        /// </summary>
        [DataMember(Name = "version", EmitDefaultValue = false)]
        public string Version { get; set; }

        /// <summary>
        /// Dataset's title
        /// </summary>
        [DataMember(Name = "$title", EmitDefaultValue = false)]
        public string Title { get; set; }

        /// <summary>
        /// Dataset's owner identity
        /// </summary>
        [DataMember(Name = "owner", EmitDefaultValue = false)]
        public string Owner { get; set; }

        /// <summary>
        /// Dataset's scopes belong to
        /// </summary>
        [DataMember(Name = "scopes", EmitDefaultValue = false)]
        public List<string> Scopes { get; set; }

        /// <summary>
        /// Dataset's children
        /// </summary>
        [DataMember(Name = "children", EmitDefaultValue = false)]
        public List<Children> Children { get; set; }

        /// <summary>
        /// Dataset Creation time
        /// </summary>
        [DataMember(Name = "created", EmitDefaultValue = false)]
        public string Created { get; set; }

        /// <summary>
        /// Dataset Last Updated time
        /// </summary>
        [DataMember(Name = "updated", EmitDefaultValue = false)]
        public string Updated { get; set; }

        /// <summary>
        /// Dictionary of name value pair properites associated with the dataset.
        /// </summary>
        [DataMember(Name = "$properties")]
        public Dictionary<string, object> Properties { get; set; }

        /// <summary>
        /// Dataset Link Identifier.
        /// </summary>
        [DataMember(Name = "linkId")]
        public string LinkId { get; set; }

        /// <summary>
        /// Dataset Status.
        /// </summary>
        [DataMember(Name = "status")]
        public string Status { get; set; }

        #region Framework calls

        /// <summary>
        /// Event that will be called after Deserialization performed
        /// </summary>
        [OnDeserialized]
        internal void Validate(StreamingContext ctx)
        {
            // A dataset without a UUID rejects the entire response, including any collection it is
            // part of.
            if (string.IsNullOrWhiteSpace(UUID))
            {
                throw new InvalidOperationException("Invalid UUID");
            }
        }

        #endregion Framework calls
    }

    /// <summary>
    /// This type represents a collection of Datasets.
    /// </summary>
    [DataContract]
    public class DatasetCollection
    {
        /// <summary>
        /// Dataset Collection
        /// </summary>
        [DataMember(Name = "$resources", EmitDefaultValue = false)]
        public List<Dataset> Datasets { get; set; }
    }

    /// <summary>
    /// This type represents the operational limits for a Dataset
    /// </summary>
    [DataContract]
    public class DatasetCapability
    {
        #region Properties

        /// <summary>
        /// The max allowed size, in bytes, of a transaction push of msg to signale that
        /// an operation can proceed or not.
        /// </summary>
        [DataMember(Name = "maxUploadSize", EmitDefaultValue = false)]
        public string MaxUploadSize { get; private set; }

        /// <summary>
        /// The maximum number of bytes that can be received by the app from the server.
        /// </summary>
        [DataMember(Name = "maxDownloadSize", EmitDefaultValue = false)]
        public string MaxDownloadSize { get; private set; }

        #endregion Properties
    }

    /// <summary>
    /// Diagnosis.
    /// </summary>
    [DataContract]
    public class Diagnosis
    {
        /// <summary>
        /// Severity indicator
        /// </summary>
        [DataMember(Name = "$severity", EmitDefaultValue = false)]
        public string Severity { get; set; }

        /// <summary>
        /// Code indicator
        /// </summary>
        [DataMember(Name = "$sdatacode", EmitDefaultValue = false)]
        public string SDataCode { get; set; }

        /// <summary>
        /// Application code indicator
        /// </summary>
        [DataMember(Name = "$applicationcode", EmitDefaultValue = false)]
        public string ApplicationCode { get; set; }

        /// <summary>
        /// Message
        /// </summary>
        [DataMember(Name = "$message", EmitDefaultValue = false)]
        public string Message { get; set; }
    }

    /// <summary>
    /// Collection of Diagnosis
    /// </summary>
    [DataContract]
    public class DiagnosisCollection
    {
        /// <summary>
        /// The list of diagnosis.
        /// </summary>
        [DataMember(Name = "$diagnoses", EmitDefaultValue = false)]
        public List<Diagnosis> Diagnoses { get; set; }
    }

    /// <summary>
    /// This type represents the Instructions (aka the blobs) sent between the Client and the Server
    /// inside the {payload}, and {Dataset} endpoints.
    /// </summary>
    [DataContract]
    public class Instruction
    {
        /// <summary>
        /// The parameterless constructor is kept so the object can be built before its properties
        /// are set.
        /// </summary>
        public Instruction()
        {
        }

        public Instruction(string verb, string mimeType, string content, Dictionary<string, string> properties)
        {
            Verb = verb;
            MimeType = mimeType;
            Content = content;
            Properties = properties;
        }

        /// <summary>
        /// Operation being performed on the instruction. Can be one of the following:
        ///     'add' - An add to the data object. 
        ///         content = payload data. 
        ///     'remove' - A removal from the data object. 
        ///         properties = Dictionary[key][value]
        ///         NOTE: Typically {key} contains the path/file name (to remove), and {value} contains an empty string
        ///     'update' - Typically used to update the property dictionary associated with the server side object.
        ///         properties = NewHashtable[key][value]
        /// </summary>
        [DataMember(Name = "verb", EmitDefaultValue = false)]
        public string Verb { get; set; }

        /// <summary>
        /// Type of content. Generally provided as 'text/plain'
        /// </summary>
        [DataMember(Name = "mimeType", EmitDefaultValue = false)]
        public string MimeType { get; set; }

        /// <summary>
        /// Contains the instruction content. Generally the payload for the instruction. 
        ///     For 'add', the stream representing the payload data
        ///     For 'close' it should be null
        ///     For 'remove' and 'update' it should be an empty string.
        /// </summary>
        [DataMember(Name = "content", EmitDefaultValue = false)]
        public string Content { get; set; }

        /// <summary>
        /// Collection of properties.
        /// </summary>
        [DataMember(Name = "$properties", EmitDefaultValue = false)]
        public Dictionary<string, string> Properties { get; set; }
    }

    /// <summary>
    /// Request class to post lock request 
    /// </summary>
    [DataContract]
    public class LockRequest
    {
        /// <summary>
        /// Represents the name/value couple of the scope 
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// When this flag is set, The SSF should succeed in acquiring the lock after waiting for the lock interval
        /// </summary>
        [DataMember(Name = "ignoreExpired")]
        public bool IgnoreExpired { get; set; }

        /// <summary>
        /// The positive number representing the state for the syncTracker 
        /// </summary>
        [DataMember(Name = "syncState")]
        public string SyncState { get; set; }

        /// <summary>
        /// The parameterless constructor is kept so the object can be built before its properties
        /// are set.
        /// </summary>
        public LockRequest()
        {
        }

        public LockRequest(string scope, bool ignoreExpired, string syncState)
        {
            Scope = scope;
            IgnoreExpired = ignoreExpired;
            SyncState = syncState;
        }
    }

    /// <summary>
    /// Response class to return after lock success/failure status
    /// </summary>
    [DataContract]
    public class Lock
    {
        /// <summary>
        /// Represents the id (uniquely) UUID for the scope 
        /// </summary>
        [DataMember(Name = "$uuid")]
        public string UUID { get; set; }

        /// <summary>
        /// Represents the name/value couple of the scope 
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Expiry of the lock
        /// </summary>
        [DataMember(Name = "expiry")]
        public string Expiry { get; set; }

        /// <summary>
        /// The number of miliseconds to wait between heartbeats
        /// </summary>
        [DataMember(Name = "heartbeatInterval")]
        public Int32 HeartBeatInterval { get; set; }

        /// <summary>
        /// flag to indicate whether to remove the lock or not. 
        /// </summary>
        [DataMember(Name = "releaseLock")]
        public bool ReleaseLock { get; set; }

        /// <summary>
        /// The positive number representing the state for the syncTracker
        /// </summary>
        [DataMember(Name = "$syncState")]
        public string SyncState { get; set; }

        /// <summary>
        /// Collaboration client access mode, typically this is provided by ACS
        /// </summary>
        [DataMember(Name = "accessMode")]
        public string AccessMode { get; set; }

        /// <summary>
        /// Collaboration client sharing mode, typically provided by ACS
        /// </summary>
        [DataMember(Name = "sharingMode")]
        public string SharingMode { get; set; }
    }

    /// <summary>
    /// Response class to return when lock fails
    /// </summary>
    [DataContract]
    public class LockRetry
    {
        /// <summary>
        /// If the attempt to lock a scope failed, the SSF can return the 
        /// possible user who currently has the lock. This is optional.
        /// </summary>
        [DataMember(Name = "userId")]
        public string UserId { get; set; }

        /// <summary>
        /// If the attempt to lock a scope failed, the SSF can return the
        /// content of the expired lock(Client Object). 
        /// This is optional.
        /// </summary>
        [DataMember(Name = "client")]
        public Client Client { get; set; }

        /// <summary>
        /// Indicates whether the lock on the scope has expired
        /// </summary>
        [DataMember(Name = "hasExpired")]
        public bool HasExpired { get; set; }

        /// <summary>
        /// The SSF should return the retry interval (if the lock failed) 
        /// this is number of miliseconds to wait before retrying to lock 
        /// the same scope. This is required.
        /// </summary>
        [DataMember(Name = "retryInterval")]
        public int RetryInterval { get; set; }
    }

    /// <summary>
    /// Payload status request class.
    /// </summary>
    [DataContract]
    public class PayloadStatusRequest
    {
        /// <summary>
        /// A URL encoded representation of the scope
        ///  that key/values pairs contain to identify the scope for the payload.
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// The positive number representing the state for the syncTracker being requested. 
        /// </summary>
        [DataMember(Name = "syncState")]
        public string SyncState { get; set; }

        /// <summary>
        /// The parameterless constructor is kept so the object can be built before its properties
        /// are set.
        /// </summary>
        public PayloadStatusRequest()
        {
        }

        public PayloadStatusRequest(string scope, string syncState)
        {
            Scope = scope;
            SyncState = syncState;
        }
    }

    /// <summary>
    /// Payload status class.
    /// </summary>
    [DataContract]
    public class PayloadStatus
    {
        /// <summary>
        /// Determines whether a pull rebase should be requested to merge in remote changes
        /// </summary>
        [DataMember(Name = "shouldPullRebase")]
        public bool ShouldPullRebase { get; set; }

        /// <summary>
        /// Determines whether the client should back off pushing until the requisite pull-rebases have completed
        /// </summary>
        [DataMember(Name = "mandatoryPullRebase")]
        public bool MandatoryPullRebase { get; set; }

        /// <summary>
        /// Total number of unmerged remote payloads that make up the entire diff the client would need to rebase against if performed immediately
        /// </summary>
        [DataMember(Name = "totalPayloads")]
        public int TotalPayloads { get; set; }

        /// <summary>
        /// Total size of the unmerged payloads.
        /// </summary>
        [DataMember(Name = "totalPayloadSize")]
        public int TotalPayloadSize { get; set; }

        /// <summary>
        /// Suggested number of seconds to wait before requesting pull-rebase.
        /// </summary>
        [DataMember(Name = "pullPayloadInterval")]
        public int PullPayloadInterval { get; set; }

        /// <summary>
        /// Latest SyncState
        /// </summary>
        [DataMember(Name = "latestSyncState")]
        public string LatestSyncState { get; set; }
    }

    /// <summary>
    /// Payload download Request class.
    /// </summary>
    [DataContract]
    public class PayloadDownloadRequest
    {
        /// <summary>
        /// The parameterless constructor is kept so the object can be built before its properties
        /// are set.
        /// </summary>
        public PayloadDownloadRequest()
        {
        }

        public PayloadDownloadRequest(string scope, string syncState)
        {
            Scope = scope;
            SyncState = syncState;
        }

        /// <summary>
        /// A URL encoded representation of the scope
        ///  that key/values pairs contain to identify the scope for the payload.
        /// </summary>
        [DataMember(Name = "scope", EmitDefaultValue = false)]
        public string Scope { get; set; }

        /// <summary>
        /// The positive number representing the state for the syncTracker
        /// </summary>
        [DataMember(Name = "syncState", EmitDefaultValue = false)]
        public string SyncState { get; set; }
    }

    /// <summary>
    /// Collection of Payload Download object
    /// </summary>
    [DataContract]
    public class PayloadDownloadInfoCollection
    {
        /// <summary>
        /// Represent a collaboration object
        /// </summary>
        [DataMember(Name = "$resources", IsRequired = true)]
        public List<PayloadDownloadInfo> Payloads { get; set; }
    }

    /// <summary>
    /// Payload download information class.
    /// </summary>
    [DataContract]
    public class PayloadDownloadInfo
    {
        /// <summary>
        /// Instruction  content
        /// </summary>
        [DataMember(Name = "instructions")]
        public List<Instruction> Instructions { get; set; }

        /// <summary>
        /// Type of the payload.
        /// </summary>
        [DataMember(Name = "type")]
        public int Type { get; set; }

        /// <summary>
        /// ID for the scope.
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// The positive number representing the state for the syncTracker
        /// </summary>
        [DataMember(Name = "$syncState")]
        public string SyncState { get; set; }

        /// <summary>
        /// Dictionary of name value pair properites associated with the payload download.
        /// </summary>
        [DataMember(Name = "$properties")]
        public Dictionary<string, string> Properties { get; set; }

        /// <summary>
        /// Identifies the client that contains this payload.
        /// </summary>
        [DataMember(Name = "client")]
        public string client { get; set; }

        /// <summary>
        /// Unique identifier of the payload.
        /// </summary>
        [DataMember(Name = "$uuid")]
        public string UUID { get; set; }

        /// <summary>
        /// Time payload was created.
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// Time payload was updated.
        /// </summary>
        [DataMember(Name = "updated")]
        public string Updated { get; set; }

        /// <summary>
        /// Payload Size.
        /// </summary>
        [DataMember(Name = "size")]
        public string Size { get; set; }

        /// <summary>
        /// Returns whether the file is upto date or not.
        /// </summary>
        [DataMember(Name = "isUptoDate")]
        public bool IsUptoDate { get; set; }
    }

    /// <summary>
    /// Payload retry object.
    /// </summary>
    [DataContract]
    public class PayloadDownloadRetry
    {
        /// <summary>
        /// The text reason why the command was not executed. (Can be used for logging).
        /// </summary>
        [DataMember(Name = "reason")]
        public string Reason { get; set; }

        /// <summary>
        /// Suggested number of seconds to wait before retrying the command again. Represented as a data member.
        /// </summary>
        [DataMember(Name = "retryInterval")]
        public int RetryInterval { get; set; }
    }

    /// <summary>
    /// This type represents a Payload Upload Information sent to the server via the {payload} URI.
    /// </summary>
    [DataContract]
    public class PayloadUploadRequest
    {
        /// <summary>
        /// The parameterless constructor is kept so the object can be built before its properties
        /// are set.
        /// </summary>
        public PayloadUploadRequest()
        {
        }

        /// <summary>
        /// Size is a long, so payloads larger than 2 GB can be described.
        /// </summary>
        public PayloadUploadRequest(string scope, string syncState, string lockId, long size, List<Instruction> instructions)
        {
            this.Scope = scope;
            this.SyncState = syncState;
            this.LockId = lockId;
            this.Size = size;
            this.Instructions = instructions;
        }

        /// <summary>
        /// The collection of Instructions (i.e. the various 'streams') associated with the Payload data
        /// object.
        /// </summary>
        [DataMember(Name = "instructions", IsRequired = true)]
        public List<Instruction> Instructions { get; set; }

        /// <summary>
        /// A URL encoded representation of the scope information 
        /// that contains the key/value pairs to help identify the scope for the payload.
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// The positive number representing the state for the syncTracker being requested. 
        /// </summary>
        [DataMember(Name = "$syncState")]
        public string SyncState { get; set; }

        /// <summary>
        /// Name/Value pair collection of properties
        /// </summary>
        [DataMember(Name = "$properties", EmitDefaultValue = false)]
        public Dictionary<string, object> Properties { get; set; }

        /// <summary>
        /// Omitted from the JSON when null.
        /// </summary>
        [DataMember(Name = "lockId", EmitDefaultValue = false)]
        public string LockId { get; set; }

        /// <summary>
        /// Always emitted, so a size of zero is still sent.
        /// </summary>
        [DataMember(Name = "size")]
        public long Size { get; set; }
    }

    /// <summary>
    /// This type represents a Payload Upload Information sent to from the server via the {payload} URI.
    /// </summary>
    [DataContract]
    public class PayloadUploadInfo
    {
        /// <summary>
        /// The collection of Instructions associated with the Payload upload
        /// aka a slot for each instruction.
        /// </summary>
        [DataMember(Name = "instructions")]
        public List<Instruction> Instructions { get; set; }

        /// <summary>
        /// The SyncState for the server side sync tracker related to the current Payload upload.
        /// </summary>
        [DataMember(Name = "$syncState")]
        public string SyncState { get; set; }

        [DataMember(Name = "lockId")]
        public string LockId { get; set; }

        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        [DataMember(Name = "scopes")]
        public List<string> Scopes { get; set; }

        /// <summary>
        /// These member names are PascalCase, unlike the camelCase names used elsewhere, so the
        /// JSON keys must match them exactly.
        /// </summary>
        [DataMember(Name = "CompletionUrl")]
        public string CompletionUrl { get; set; }

        [DataMember(Name = "CancellationUrl")]
        public string CancellationUrl { get; set; }

        [DataMember(Name = "$uuid")]
        public string UUID { get; set; }
    }

    /// <summary>
    /// This type represents a Push Payload Complete Request passed
    /// to the server to finish a Push Payload operation.
    /// </summary>
    [DataContract]
    public class PayloadUploadCompletion
    {
        /// <summary>
        /// Payload sync state
        /// </summary>
        [DataMember(Name = "$syncState")]
        public string SyncState { get; set; }

        /// <summary>
        /// lock id
        /// </summary>
        [DataMember(Name = "lockId")]
        public string LockId { get; set; }

        /// <summary>
        /// Sync scope.
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Uniqueid
        /// </summary>
        [DataMember(Name = "$uuid")]
        public string UUID { get; set; }

        /// <summary>
        /// Size
        /// </summary>
        [DataMember(Name = "size")]
        public long Size { get; set; }

        /// <summary>
        /// Created time.
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// Updated time
        /// </summary>
        [DataMember(Name = "updated")]
        public string Updated { get; set; }
    }

    /// <summary>
    /// This type represents a Rebase status request.
    /// </summary>
    [DataContract]
    public class RebaseStatusRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RebaseStatusRequest()
        {
        }

        /// <summary>
        /// The scope is sent as given; no validation or encoding is applied here.
        /// </summary>
        public RebaseStatusRequest(string scope)
        {
            Scope = scope;
        }

        /// <summary>
        /// Scope
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }
    }

    /// <summary>
    /// This type represents a Rebase status
    /// </summary>
    [DataContract]
    public class RebaseStatus
    {
        /// <summary>
        /// This property if set to TRUE, rebase should be generated and pushed to server.
        /// This property if set to FALSE, no need for rebase.
        /// </summary>
        [DataMember(Name = "requiresPushRebase")]
        public bool RequiresPushRebase { get; set; }
    }

    /// <summary>
    /// This type represents a Rebase download request.
    /// </summary>
    [DataContract]
    public class RebaseDownloadRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RebaseDownloadRequest()
        {
        }

        /// <summary>
        /// Both values are sent as given; no validation or encoding is applied here.
        /// </summary>
        public RebaseDownloadRequest(string scope, string syncState)
        {
            Scope = scope;
            SyncState = syncState;
        }

        /// <summary>
        /// Scope
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Sync state.
        /// </summary>
        [DataMember(Name = "syncState")]
        public string SyncState { get; set; }
    }

    /// <summary>
    /// This type represents a Rebase download information
    /// </summary>
    [DataContract]
    public class RebaseDownloadInfo
    {
        /// <summary>
        /// Instructions
        /// </summary>
        [DataMember(Name = "instructions")]
        public List<Instruction> Instructions { get; set; }

        /// <summary>
        /// Sync state.
        /// </summary>
        [DataMember(Name = "$syncState")]
        public string SyncState { get; set; }

        /// <summary>
        /// Scope
        /// </summary>
        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [DataMember(Name = "type")]
        public int Type { get; set; }

        /// <summary>
        /// Client id.
        /// </summary>
        [DataMember(Name = "client")]
        public string ClientId { get; set; }

        /// <summary>
        /// Unique Id
        /// </summary>
        [DataMember(Name = "$uuid")]
        public string UUID { get; set; }

        /// <summary>
        /// Created time
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// Updated time
        /// </summary>
        [DataMember(Name = "updated")]
        public string Updated { get; set; }

        /// <summary>
        /// Size in bytes
        /// </summary>
        [DataMember(Name = "size")]
        public long Size { get; set; }

        /// <summary>
        /// Properties
        /// </summary>
        [DataMember(Name = "$properties")]
        public Dictionary<string, object> Properties { get; set; }
    }
}
