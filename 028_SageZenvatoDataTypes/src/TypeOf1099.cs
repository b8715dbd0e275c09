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
        etc5
    }
}
