using System;

namespace Sage.Zenvato.BusinessLogic
{
    public static partial class PayrollService
    {
        private static DateTime? s_cachedPayrollSubscriptionEndDate;

        /// <summary>
        /// The payroll subscription's end date (DateTime.MinValue without one), read once from the
        /// licence entitlements and kept; useCache false reads it again. 027 names the tax program by
        /// its year.
        /// </summary>
        public static DateTime GetCachedPayrollSubscriptionEndDate(bool useCache)
        {
            if (!useCache || !s_cachedPayrollSubscriptionEndDate.HasValue)
            {
                s_cachedPayrollSubscriptionEndDate = CompanyContext.Instance.Services.Entitlement.GetPayrollSubscriptionEndDate();
            }
            return s_cachedPayrollSubscriptionEndDate.Value;
        }
    }
}
