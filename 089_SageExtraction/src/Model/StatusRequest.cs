namespace Sage.Extraction.Model
{
    /// <summary>
    /// The status request of the accounts payable workflow: the customer and the orchestrations
    /// asked for, as AccountsPayableStatusRequest holds them.
    /// </summary>
    public class StatusRequest : AccountsPayableStatusRequest
    {
        public StatusRequest(object customerUniqueId = default(object), object orchestrationIds = default(object))
            : base(customerUniqueId, orchestrationIds)
        {
        }
    }
}
