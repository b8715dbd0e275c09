using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// The email-in address of a customer.
    /// </summary>
    [DataContract]
    public class EmailAddressResponse
    {
        public EmailAddressResponse(object emailAddress = default(object))
        {
            EmailAddress = emailAddress;
        }

        [DataMember(Name="email_address", EmitDefaultValue=false)]
        public object EmailAddress { get; set; }
    }
}
