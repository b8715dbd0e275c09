using System;

namespace Sage.Zenvato.BusinessLogic.TrialSubscription
{
    /// <summary>
    /// The software subscription the product runs under: its end date (MinValue when there is
    /// none).
    /// </summary>
    public interface ISoftwareSubscriptionService
    {
        DateTime EndDate { get; }
    }
}
