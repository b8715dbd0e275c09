using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Asks for the orchestration ids of a customer uploaded between two dates, a page (size, skip) at a time.
    /// </summary>
    [DataContract]
    public class FeedRequest
    {
        public FeedRequest(object customerUniqueId = default(object), object startDate = default(object), object endDate = default(object), object size = default(object), object skip = default(object))
        {
            CustomerUniqueId = customerUniqueId;
            StartDate = startDate;
            EndDate = endDate;
            Size = size;
            Skip = skip;
        }

        [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
        public object CustomerUniqueId { get; set; }

        [DataMember(Name="start_date", EmitDefaultValue=false)]
        public object StartDate { get; set; }

        [DataMember(Name="end_date", EmitDefaultValue=false)]
        public object EndDate { get; set; }

        [DataMember(Name="size", EmitDefaultValue=false)]
        public object Size { get; set; }

        [DataMember(Name="skip", EmitDefaultValue=false)]
        public object Skip { get; set; }
    }
}
