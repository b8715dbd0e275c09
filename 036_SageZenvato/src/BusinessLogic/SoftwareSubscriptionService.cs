using System;
using Sage.Zenvato.BusinessLogic.TrialSubscription;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The software subscription the product runs under, as the licence entitlements give it: its
    /// end date and level. Without entitlements there is no plan (a subscription product then counts
    /// as expired).
    /// </summary>
    public class SoftwareSubscriptionService : ISoftwareSubscriptionService
    {
        private static readonly SoftwareSubscriptionService s_instance = new SoftwareSubscriptionService();

        private SoftwareSubscriptionService()
        {
        }

        public static SoftwareSubscriptionService Instance
        {
            get { return s_instance; }
        }

        private static EntitlementService Entitlement
        {
            get { return CompanyContext.Instance.Services.Entitlement; }
        }

        /// <summary>The subscription's last day; MinValue when there is none.</summary>
        public DateTime EndDate
        {
            get { return Entitlement.GetSoftwareSubscriptionEndDate(); }
        }

        /// <summary>True for a product bought outright (a stand-alone licence, not a subscription).</summary>
        public bool IsStandAloneProduct
        {
            get { return Entitlement.CurrentSoftwareSubscriptionLevel == SoftwareSubscriptionLevel.StandAlone; }
        }

        /// <summary>True while the subscription runs (today is on or before its end date).</summary>
        public bool HasCurrentPlan()
        {
            DateTime endDate = EndDate;
            return endDate != DateTime.MinValue && DateTime.Today <= endDate.Date;
        }

        /// <summary>
        /// True when the subscription has no current plan; a stand-alone product, which has none,
        /// counts as not expired when asked so.
        /// </summary>
        public bool IsSoftwareSubscriptionExpired(bool standAloneNeverExpires)
        {
            if (standAloneNeverExpires && IsStandAloneProduct)
            {
                return false;
            }
            return !HasCurrentPlan();
        }

        /// <summary>The latest end date of the company's plans (software, business care, payroll).</summary>
        public DateTime AnyCurrentPlanEndDate
        {
            get
            {
                DateTime latest = EndDate;
                foreach (DateTime endDate in new[] { Entitlement.GetBusinessCareSubscriptionEndDate(), Entitlement.GetPayrollSubscriptionEndDate() })
                {
                    if (endDate > latest)
                    {
                        latest = endDate;
                    }
                }
                return latest;
            }
        }
    }
}
