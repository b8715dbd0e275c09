/*
 * Ticket rate sources, with explicit values from Admin (0) to FlatFee (4).
 */
namespace Sage.Zenvato.DataTypes
{
    public enum TicketBillingType
    {
        Admin = 0,
        EmployeeRate = 1,
        ActivityRate = 2,
        OverrideRate = 3,
        FlatFee = 4
    }
}
