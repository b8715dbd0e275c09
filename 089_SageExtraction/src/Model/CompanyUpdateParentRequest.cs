using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Moves a company under another parent.
    /// </summary>
    [DataContract]
    public class CompanyUpdateParentRequest
    {
        public CompanyUpdateParentRequest(object customerUniqueId = default(object), object parentId = default(object))
        {
            CustomerUniqueId = customerUniqueId;
            ParentId = parentId;
        }

        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }

        [DataMember(Name="parent_id", EmitDefaultValue=false)]
        public object ParentId { get; set; }
    }
}
