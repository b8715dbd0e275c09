using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Asks for the email-in settings of a customer.
    /// </summary>
    [DataContract]
    public class FetchEmailSettingsRequest
    {
        public FetchEmailSettingsRequest(object customerUniqueId = default(object))
        {
            CustomerUniqueId = customerUniqueId;
        }

        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }
    }
}
