/*
 * Defines two pay enums: PayLevelHourlyOrSalary numbers twenty slots, and PayTypes chooses between
 * salary and hourly pay on a two-byte base.
 */
namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Values run from 0 to 19 with no gaps (0x0A is 10, 0x13 is 19), so any integer in that range
    /// casts directly to a member.
    /// </summary>
    public enum PayLevelHourlyOrSalary
    {
        HourlySalaryFields00 = 0x0,
        HourlySalaryFields01 = 0x1,
        HourlySalaryFields02 = 0x2,
        HourlySalaryFields03 = 0x3,
        HourlySalaryFields04 = 0x4,
        HourlySalaryFields05 = 0x5,
        HourlySalaryFields06 = 0x6,
        HourlySalaryFields07 = 0x7,
        HourlySalaryFields08 = 0x8,
        HourlySalaryFields09 = 0x9,
        HourlySalaryFields10 = 0x0A,
        HourlySalaryFields11 = 0x0B,
        HourlySalaryFields12 = 0x0C,
        HourlySalaryFields13 = 0x0D,
        HourlySalaryFields14 = 0x0E,
        HourlySalaryFields15 = 0x0F,
        HourlySalaryFields16 = 0x10,
        HourlySalaryFields17 = 0x11,
        HourlySalaryFields18 = 0x12,
        HourlySalaryFields19 = 0x13,
    }

    /// <summary>
    /// The ushort base fixes the underlying size at two bytes, and 0 is default(PayTypes), so an
    /// unset field reads as Salary.
    /// </summary>
    public enum PayTypes : ushort
    {
        Salary = 0,
        Hourly = 1,
    }
}
