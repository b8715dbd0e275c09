using System;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class EntitlementService
    {
        /// <summary>Raised when a refresh of the entitlements, and their fetch from the licensing service, starts.</summary>
        public static event Action EntitlementRefreshAndFetchTriggered;
    }
}
