namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// NotUsed is 0, so the numbered phone types start at 1.
    /// </summary>
    public enum PhoneNumberType
    {
        NotUsed,
        PhoneNumber1,
        PhoneNumber2,
        Fax1,
        Fax2,
        Mobile1,
        Mobile2,
    }
}
