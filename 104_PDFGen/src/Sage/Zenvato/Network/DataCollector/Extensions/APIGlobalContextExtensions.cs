using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Network.DataCollector.Helpers;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    /// <summary>
    /// This class contains some extension methods used within the PDFGen assembly.
    /// </summary>
    internal static class APIGlobalContextExtensions
    {
        /// <summary>
        /// Performs all checks needed to determine if the Network is really available
        /// </summary>
        public static bool IsSageNetworkAvailable(this APIGlobalContext context)
        {
            // A closed context is opened here and left open for the caller.
            if (context.IsClosed)
                context.Open();

            bool okay = true;

            // The checks stop at the first failure, so only that reason is logged and later
            // services are not queried.
            if (SoftwareSubscriptionService.Instance.IsSoftwareSubscriptionExpired(true))
            {
                SageNetworkLogFile.Instance.Error("Product is Expired");
                okay = false;
            }
            else if (!(FlavorManager.FeatureEnabled("Sage Network")))
            {
                SageNetworkLogFile.Instance.Error("Sage Network unavailable in this flavor");
                okay = false;
            }
            else if (ObsoleteService.IsFeatureObsolete("Sage Network", false) || ObsoleteService.IsFeatureRetired("Sage Network"))
            {
                SageNetworkLogFile.Instance.Error("Sage Network is marked as obsolete or retired");
                okay = false;
            }
            // True only when the subscription is current and the feature is offered, not obsolete
            // and not retired.
            return okay;
        }
    }
}
