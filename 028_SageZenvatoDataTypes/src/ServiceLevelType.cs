/*
 * Service levels use gapped codes; NumberOfServiceLevels counts the eleven non-zero levels and
 * shares value 11 with Standard (0x0B).
 */
namespace Sage.Zenvato.DataTypes
{
    public enum ServiceLevelType
    {
        NoServiceLevel = 0x0,
        NextDayAir = 0x1,
        SecondDayAir = 0x2,
        Ground = 0x3,
        WorldwideExpress = 0x7,
        WorldwideExpedited = 0x8,
        Standard = 0x0B,
        ThreeDaySelect = 0x0C,
        NextDayAirSaver = 0x0D,
        NextDayAirEarlyAM = 0x0E,
        WorldwideExpressPlus = 0x36,
        SecondDayAirAM = 0x3B,
        NumberOfServiceLevels = 11,
    }
}
