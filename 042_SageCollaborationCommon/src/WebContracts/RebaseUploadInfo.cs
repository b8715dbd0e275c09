/*
 * Maps the JSON describing a rebase upload: the instructions to follow, lock and sync state, scope
 * and scopes, and completion and cancellation URLs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sage.Collaboration.Common.WebContracts
{
    [DataContract]
    public class RebaseUploadInfo
    {
        /// <summary>
        /// IsRequired is true, so deserializing input that has no instructions key fails instead of
        /// leaving the list null.
        /// </summary>
        [DataMember(Name = "instructions", IsRequired = true)]
        public List<Instruction> Instructions { get; set; }

        [DataMember(Name = "$syncState")]
        public string SyncState { get; set; }

        [DataMember(Name = "lockId")]
        public string LockId { get; set; }

        [DataMember(Name = "scope")]
        public string Scope { get; set; }

        /// <summary>
        /// Both a single scope and a list of scopes have their own keys, and both can be present
        /// together.
        /// </summary>
        [DataMember(Name = "scopes")]
        public List<string> Scopes { get; set; }

        /// <summary>
        /// These two keys are capitalized, unlike the other keys in this contract.
        /// </summary>
        [DataMember(Name = "CompletionUrl")]
        public string CompletionUrl { get; set; }

        [DataMember(Name = "CancellationUrl")]
        public string CancellationUrl { get; set; }

        [DataMember(Name = "$uuid")]
        public string UUID { get; set; }

        public RebaseUploadInfo()
        {

        }
    }
}
