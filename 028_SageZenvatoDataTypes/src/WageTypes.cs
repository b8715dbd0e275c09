namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Stored as ushort; Salary is 0, the default.
    /// </summary>
    public enum WageTypes : ushort { Salary = 0, Hourly = 1, 
    // Members the callers in 093 use; their values follow the highest above.
    HOURLY = Hourly,
    SALARY = Salary,
};
}
