/*
 * Vacation accrual bases; the not-specified choice is 0, the default.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum VacationAccrualMethod
    {
        VacationAccrualNotSpecified,
        VacationAccrualByCalYr,
        VacationAccrualByHireDate,
        VacationAccrualByProrate
    }
}
