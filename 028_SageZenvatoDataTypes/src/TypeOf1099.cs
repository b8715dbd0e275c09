namespace Sage.Zenvato.DataTypes
{
    public enum TypeOf1099
    {
        /// <summary>
        /// None is 0; the remaining types count up by position, to etc5 at 10.
        /// </summary>
        None = 0,
        Interest,
        Misc,
        Rent,
        Dividends,
        etc,
        etc1,
        etc2,
        etc3,
        etc4,
        etc5,
        // Members the callers in 078 use; their values follow the highest above.
        MISC = Misc,
        Misc1099 = 11,
    }
}
