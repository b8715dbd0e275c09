using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    public partial class PEPDataCollector
    {
        /// <summary>
        /// True when the address is in the product maker's own domain (its usage is then marked
        /// internal); useDefaultWhenError answers when the address or the domain can't be read.
        /// </summary>
        public static bool CalcIsPEPInternalDomain(string url, bool useDefaultWhenError)
        {
            try
            {
                string host = new Uri(url.Contains("://") ? url : "http://" + url).Host;
                string domain = new Uri(WebUtility.BuildProductPrimaryDomainURL(string.Empty, true)).Host;
                return host.Equals(domain, StringComparison.OrdinalIgnoreCase) || host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return useDefaultWhenError;
            }
        }
    }
}
