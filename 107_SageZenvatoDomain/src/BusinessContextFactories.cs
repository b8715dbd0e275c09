using System.Runtime.CompilerServices;
using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// The business company context's entity factories, as the domain layer reaches them
    /// (WrappedContext.Factories.XFactory). The business layer's CompanyContext has no Factories
    /// member of its own yet: this extension member gives each open business context one factory
    /// group, kept as long as the context lives.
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
    }
}
