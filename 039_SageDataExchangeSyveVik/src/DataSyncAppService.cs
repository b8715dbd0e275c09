using System;
using System.Collections.Generic;
using Sage.Zenvato.Domain;

namespace Sage.Data.Exchange.SyveVik
{
    /// <summary>The adapter as its queries and verbs hold it (they take it in their constructors).</summary>
    public interface IDataSyncAppService : IAppAdapter
    {
    }

    /// <summary>
    /// The adapter's session with the program: the API's global context and the companies opened
    /// through it (APIAccess.AccessCompany), one per dataset, kept open for the adapter's life.
    /// </summary>
    public abstract class DataSyncAppService : IDataSyncAppService, IDisposable
    {
        internal APIGlobalContext GlobalContext { get; set; }
        internal Dictionary<string, APICompanyContext> Companies { get; } = new Dictionary<string, APICompanyContext>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Who opens the companies: the adapter has no application identifier of its own in this
        /// build, so the API opens only what it opens without one.
        /// </summary>
        internal ApplicationIdentifierData ApplicationIdentifier { get; } = new ApplicationIdentifierData { ProductName = "Sage Data Exchange" };

        public abstract DataQuery[] GetQueries();
        public abstract VerbType[] GetVerbs();

        public void Dispose()
        {
            foreach (APICompanyContext company in Companies.Values)
                company.Dispose();
            Companies.Clear();
            if (GlobalContext != null)
                GlobalContext.Dispose();
            GlobalContext = null;
        }
    }
}
