using System;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's payroll subscription, as the licence entitlements give it. Without
    /// entitlements there is none.
    /// </summary>
    public static partial class PayrollService
    {
        /// <summary>True when the payroll subscription runs on the date (its end date is on or after it).</summary>
        public static bool HasCurrentPayrollSubscription(DateTime date)
        {
            DateTime endDate = CompanyContext.Instance.Services.Entitlement.GetPayrollSubscriptionEndDate();
            return endDate != DateTime.MinValue && date.Date <= endDate.Date;
        }
    }
}
