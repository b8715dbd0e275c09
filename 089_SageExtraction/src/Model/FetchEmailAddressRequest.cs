using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Asks for the email-in address of a customer.
    /// </summary>
    [DataContract]
    public class FetchEmailAddressRequest
    {
        public FetchEmailAddressRequest(object customerUniqueId = default(object))
        {
            CustomerUniqueId = customerUniqueId;
        }

        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }
    }
}
