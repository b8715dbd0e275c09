using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Businesses (vendors) to create or update for a customer.
    /// </summary>
    [DataContract]
    public class BusinessUpsertRequest
    {
        public BusinessUpsertRequest(object businesses = default(object))
        {
            Businesses = businesses;
        }

        [DataMember(Name="businesses", EmitDefaultValue=false)]
        public object Businesses { get; set; }
    }
}
