using Sage.Zenvato.Domain;

namespace Sage.Data.Exchange.SyveVik
{
    /// <summary>Opens the dataset's company through the program's outside-program API (107).</summary>
    public static class APIAccess
    {
        /// <summary>
        /// The company whose database is named by the dataset, opened once per adapter (the API's
        /// global context first); null when the program knows no such company. The API's own
        /// checks (application identifier, licence seat) throw as the API throws them.
        /// </summary>
        public static Company AccessCompany(DataSyncAppService adapter, string dataset)
        {
            APICompanyContext company;
            if (adapter.Companies.TryGetValue(dataset ?? string.Empty, out company))
                return company;

            if (adapter.GlobalContext == null)
            {
                var global = new APIGlobalContext();
                global.Open();
                adapter.GlobalContext = global;
            }
            CompanyIdentifier id = CompanyDirectory.Instance.LookupCompanyIdentifier(adapter.GlobalContext.ServerName, dataset);
            if (id == null)
                return null;

            company = new APICompanyContext(adapter.ApplicationIdentifier, adapter.GlobalContext, id);
            company.Open();
            adapter.Companies[dataset] = company;
            return company;
        }
    }
}
