namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Stored as ushort; Salary is 0, the default.
    /// </summary>
    public enum WageTypes : ushort { Salary = 0, Hourly = 1 };
}
