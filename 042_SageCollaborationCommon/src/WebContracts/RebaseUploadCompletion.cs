/*
 * Maps the JSON sent back once a rebase upload completes. The DataMember names set the wire keys,
 * including the $-prefixed $syncState and $uuid.
 */
using System.Runtime.Serialization;

namespace Sage.Collaboration.Common.WebContracts
{
    [DataContract]
    public class RebaseUploadCompletion
    {
        [DataMember(Name = "$syncState")]
        public string SyncState { get; set; }

        [DataMember(Name = "lockId")]
        public string LockId { get; set; }

        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        [DataMember(Name = "$uuid")]
        public string UUID { get; set; }

        /// <summary>
        /// Size is a long, so sizes past the int range still deserialize.
        /// </summary>
        [DataMember(Name = "size")]
        public long Size { get; set; }

        /// <summary>
        /// Created and Updated stay strings and are not parsed as dates.
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        [DataMember(Name = "updated")]
        public string Updated { get; set; }

        /// <summary>
        /// A public parameterless constructor, so the type can also be created directly with new.
        /// </summary>
        public RebaseUploadCompletion()
        {
        }
    }
}
