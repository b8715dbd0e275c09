/*
 * Pickup types use gapped codes; NumberOfPickupTypes counts the seven non-zero ones and equals
 * OnCallAir's value 7.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PickupType
    {
        UnknownPickupType = 0x0,
        DailyPickup = 0x1,
        CustomerCounter = 0x3,
        OneTimePickup = 0x6,
        OnCallAir = 0x7,
        SuggestedRetailRates = 0xB,
        LetterCenter = 0x13,
        AirServiceCenter = 0x14,
        NumberOfPickupTypes = 7,
    }
}
