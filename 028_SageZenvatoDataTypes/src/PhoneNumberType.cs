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
        // Members the callers in 107 use; their values follow the highest above.
        Alternate = 7,
        Alternative = 8,
        Business = 9,
        Business1 = 10,
        Business2 = 11,
        Fax = 12,
        Mobile = 13,
        Phone1 = 14,
        Phone2 = 15,
        Primary = 16,
        Telephone = 17,
        Work = 18,
    }
}
