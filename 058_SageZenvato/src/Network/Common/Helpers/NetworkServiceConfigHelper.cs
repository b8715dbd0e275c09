using System.Configuration;

namespace Sage.Zenvato.Network.Common.Helpers
{
    public static class NetworkServiceConfigHelper
    {
        private const string ServicePortKey = "SageNetworkConnectorServicePort";
        private const uint ServicePortDefault = 8733; //Default of 8733 since we can't let WCF render the URLs anymore due to cefsharp conflicts
        private const uint ServicePortMinimum = 1024;
        private const uint ServicePortMaximum = 59151;

        /// <summary>
        /// Gets the service port number to use
        /// </summary>
        public static uint? ServicePort => GetValue(ServicePortKey, ServicePortDefault, ServicePortMinimum, ServicePortMaximum);

        /// <summary>
        /// Returns the setting only when it parses as a uint within the optional inclusive bounds.
        /// Missing, unparsable or out-of-range values give the default; for example "80" or "abc"
        /// yields 8733.
        /// </summary>
        private static uint? GetValue(string key, uint? defaultValue, uint? minimum = default, uint? maximum = default)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (!string.IsNullOrWhiteSpace(value) && uint.TryParse(value, out uint result))
            {
                if (!minimum.HasValue || result >= minimum)
                {
                    if (!maximum.HasValue || result <= maximum)
                    {
                        return result;
                    }
                }
            }

            return defaultValue;
        }
    }
}
