/*
 * Sick-time accrual bases; the not-specified choice is 0, the default.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum SickTimeAccrualMethod
    {
        SickTimeAccrualNotSpecified,
        SickTimeAccrualByCalYr,
        SickTimeAccrualByHireDate,
        SickTimeAccrualByProrate
    }
}
