using Sage.Zenvato.Domain;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.Common;
using Sage.Zenvato.Network.DataCollector.Helpers;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    /// <summary>
    /// Gate checked before any collection work runs.
    /// </summary>
    internal static class ZenvatoSessionExtensions
    {
        /// <summary>
        /// Checks the following: Is Zenvato Accounting expired, is the sage network feature enabled,
        /// is the sage network feature obsolete, or is the sage network feature retired.
        /// </summary>
        /// <param name="ptxSession"></param>
        /// <returns>True if the sage network feature is available</returns>
        public static bool IsSageNetworkAvailable(this ZenvatoSession ptxSession)
        {
            bool available = true;

            // Checks run in order and stop at the first failure, so only one reason is logged.
            if (SoftwareSubscriptionService.Instance.IsSoftwareSubscriptionExpired(true))
            {
                SageNetworkLogFile.Instance.Error($"Product is Expired");
                available = false;
            }
            else if(!Sage.Zenvato.Common.FlavorManager.FeatureEnabled("Sage Network"))
            {
                SageNetworkLogFile.Instance.Error($"Sage Network unavailable in this flavor"); 
                available = false;
            }
            else if (Sage.Zenvato.Common.ObsoleteService.IsFeatureObsolete("Sage Network", true) || Sage.Zenvato.Common.ObsoleteService.IsFeatureRetired("Sage Network"))
            {
                SageNetworkLogFile.Instance.Error("Sage Network is marked as obsolete or retired");
                available = false;
            }

            return available;
        }
    }
}
