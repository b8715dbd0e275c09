/*
 * Two int enums: user skill levels numbered 0 to 2, and message timing choices numbered 0 to 4.
 */
using System.Xml.Serialization;

namespace Sage.Zenvato.Common
{
    public enum ZenvatoUserSkillLevel : int
    {
        Beginner = 0,
        Intermediate = 1,
        Advanced = 2
    }

    /// <summary>
    /// The stored values are ordinals from 0 to 4, not the number of seconds in each name, so a
    /// value must be mapped before it is used as a time.
    /// </summary>
    public enum ZenvatoUserTimingMessage : int
    {
        TenSeconds = 0,
        FifteenSeconds = 1,
        TwentySeconds = 2,
        TwentyFiveSeconds = 3,
        ThirtySeconds = 4
    }
}
