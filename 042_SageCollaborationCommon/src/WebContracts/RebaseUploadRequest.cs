/*
 * Builds the body of a rebase upload request from scope, sync state, lock id and byte size, with
 * optional extra properties.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.Collaboration.Common.WebContracts
{
    [DataContract]
    public class RebaseUploadRequest
    {
        public RebaseUploadRequest()
        {
        }

        /// <summary>
        /// Sets the four core values. Properties stays null unless it is assigned afterward.
        /// </summary>
        public RebaseUploadRequest(string scope, string syncState, string lockId, long size)
        {
            Scope = scope;
            SyncState = syncState;
            LockId = lockId;
            Size = size;
        }

        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// This key is plain syncState, while RebaseUploadInfo and RebaseUploadCompletion read
        /// $syncState.
        /// </summary>
        [DataMember(Name = "syncState")]
        public string SyncState { get; set; }

        /// <summary>
        /// EmitDefaultValue is false, so a null Properties is left out of the output rather than
        /// written as null.
        /// </summary>
        [DataMember(Name = "$properties", EmitDefaultValue = false)]
        public Dictionary<string, object> Properties { get; set; }

        [DataMember(Name = "lockId")]
        public string LockId { get; set; }

        [DataMember(Name = "size")]
        public long Size { get; set; }
    }
}
