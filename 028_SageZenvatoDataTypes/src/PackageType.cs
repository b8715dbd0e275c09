namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Codes are sparse up to 0x19; the count of 8 matches the member total but is not an upper
    /// bound.
    /// </summary>
    public enum PackageType
    {
        Unknown = 0x0,
        UPSLetter = 0x1,
        Custom = 0x2,
        Tube = 0x3,
        PAK = 0x4,
        UPSExpressBox = 0x15,
        UPS25KgBox = 0x18,
        UPS10KgBox = 0x19,
        NumberOfPackageTypes = 8,
        // Members the callers in 050 use; their values follow the highest above.
        Customer = 26,
    }
}
