/*
 * Resolves the sales invoice and customer credit memo form templates, preferring the system
 * preference values and falling back to configured templates when a preference is null, empty or
 * whitespace. Both properties read the same preferences object, which is built on the first
 * template read and reused after that.
 */
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.Network.DataCollector.Helpers;
using System;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    class CompanySettings
    {
        /// <summary>
        /// Deferred, so constructing CompanySettings builds no preferences object; nothing is
        /// created until a template is read.
        /// </summary>
        private Lazy<SageNetworkSystemPreferences> m_LazyLoadPrefs = new Lazy<SageNetworkSystemPreferences>(() => new SageNetworkSystemPreferences());
        private SageNetworkSystemPreferences Prefs => m_LazyLoadPrefs.Value;
        public CompanySettings()
        {
        }
        public string SalesInvoiceFormTemplate
        {
            get
            {
                var ret = Prefs.SalesInvoiceFormTemplate;
                if (string.IsNullOrWhiteSpace(ret))
                    return ConfigHelper.SalesInvoiceTemplate;
                return ret;
            }
        } 
        public string CustomerCreditMemoFormTemplate
        {
            get
            {

                var ret = Prefs.CustomerCreditMemoFormTemplate;
                if (string.IsNullOrWhiteSpace(ret))
                    return ConfigHelper.CreditMemoTemplate;
                return ret;
            }
        }
    }
}
