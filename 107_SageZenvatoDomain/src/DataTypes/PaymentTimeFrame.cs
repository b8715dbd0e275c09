/*
 * Payment terms, from COD and Prepaid to three due-date rules.
 */
namespace Sage.Zenvato.Domain.DataTypes
{
    public enum PaymentTimeFrame
    {
        COD,
        Prepaid,
        DueInNumberOfDays,
        DueOnDayOfNextMonth,
        DueAtEndOfNextMonth
    }
}
