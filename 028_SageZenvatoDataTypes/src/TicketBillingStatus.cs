/*
 * Ticket billing states numbered from Billable = 1; no member has the value 0.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum TicketBillingStatus
    {
        Billable = 1,
        NonBillable,
        NoCharge,
        Hold
    }
}
