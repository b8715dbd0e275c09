using System.Runtime.CompilerServices;
using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// The business company context's entity factories, as the domain layer reaches them
    /// (WrappedContext.Factories.XFactory, WrappedContext.Services.Pricing/ReferenceNumber). The
    /// business layer's CompanyContext and CompanyServices have no such members of their own yet:
    /// these extension members give each business context one factory group and each service
    /// group one pricing and one reference-number service, kept as long as it lives.
    /// </summary>
    internal static class BusinessContextFactories
    {
        private static readonly ConditionalWeakTable<BLL.CompanyContext, BLL.CompanyFactoryGroup> s_groups =
            new ConditionalWeakTable<BLL.CompanyContext, BLL.CompanyFactoryGroup>();

        extension(BLL.CompanyContext context)
        {
            internal BLL.CompanyFactoryGroup Factories
            {
                get { return s_groups.GetValue(context, c => new BLL.CompanyFactoryGroup(c)); }
            }
        }

        private static readonly ConditionalWeakTable<BLL.CompanyServices, BLL.PricingService> s_pricing =
            new ConditionalWeakTable<BLL.CompanyServices, BLL.PricingService>();
        private static readonly ConditionalWeakTable<BLL.CompanyServices, BLL.ReferenceNumberService> s_referenceNumbers =
            new ConditionalWeakTable<BLL.CompanyServices, BLL.ReferenceNumberService>();

        /// <summary>The business services the domain layer reaches (Services.Pricing, Services.ReferenceNumber).</summary>
        extension(BLL.CompanyServices services)
        {
            internal BLL.PricingService Pricing
            {
                get { return s_pricing.GetValue(services, s => new BLL.PricingService()); }
            }

            internal BLL.ReferenceNumberService ReferenceNumber
            {
                get { return s_referenceNumbers.GetValue(services, s => new BLL.ReferenceNumberService()); }
            }
        }
    }
}
