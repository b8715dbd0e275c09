using System;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's cloud data-sharing plan (Sage Drive: shared company, cloud backup), as its
    /// licence entitlements give it: a plan is current up to the subscription's end date (the date
    /// the entitlements give already holds the grace period). Without entitlements there is no plan.
    /// </summary>
    public static class SageDriveService
    {
        /// <summary>The last day the plan may be used.</summary>
        public static DateTime EndDateWithGracePeriod
        {
            get { return CompanyContext.Instance.Services.Entitlement.GetSoftwareSubscriptionEndDate(); }
        }

        /// <summary>True while the plan runs (today is on or before its end date).</summary>
        public static bool HasCurrentPlan()
        {
            DateTime endDate = EndDateWithGracePeriod;
            return endDate != DateTime.MinValue && DateTime.Today <= endDate.Date;
        }

        /// <summary>Days since the plan ended; 0 while it runs.</summary>
        public static int GetNumberOfDaysExpired()
        {
            if (HasCurrentPlan())
            {
                return 0;
            }
            DateTime endDate = EndDateWithGracePeriod;
            return endDate == DateTime.MinValue ? 0 : (DateTime.Today - endDate.Date).Days;
        }

        /// <summary>True when the current plan lets several users work on the shared company.</summary>
        public static bool MultiUserEnabled
        {
            get { return HasCurrentPlan() && CompanyContext.Instance.Services.Entitlement.GetSageDriveMultiUserEnabled(); }
        }
    }
}
