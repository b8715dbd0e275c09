/*
 * Pay period lengths stored as ushort, numbered by position from Weekly = 0.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PayFrequencyType : ushort
    {
        Weekly = 0,
        BiWeekly,
        SemiMonthly,
        Monthly,
        BiMonthly,
        Quaterly,
        SemiAnnually,
        Annually,
    }
}
