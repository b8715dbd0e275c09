using System.ComponentModel;

namespace Sage.Zenvato.DataTypes
{
    public enum SoftwareSubscriptionLevel
    {
        /// <summary>
        /// Description text is for display; Bronze to Platinum share one label, so it can't tell
        /// the levels apart.
        /// </summary>
        [Description("Could not be determined")] EntitlementFault,
        [Description("Stand alone")] StandAlone,
        [Description("Sage Business Care")] Bronze,
        [Description("Sage Business Care")] Silver,
        [Description("Sage Business Care")] Gold,
        [Description("Sage Business Care")] Platinum,
        [Description("Other")] Other,
        // Members the callers in 018 use; their values follow the highest above.
        PaywSub6 = 7,
    }
}
