/*
 * Payroll subscription contract whose three overridden properties each return the base class value
 * unchanged.
 */
namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    class PayrollProductSubscriptionInfo : ProductSubscriptionInfo
    {
        public override string ManagingAccountId { get { return base.ManagingAccountId; }  }
        public override string SubscriptionId { get { return base.SubscriptionId; } }
        public override string BackOfficeId { get { return base.BackOfficeId; } }
    }
}
