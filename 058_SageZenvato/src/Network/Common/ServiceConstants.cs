/*
 * Builds the service URLs from the configured port. CommandListenerUrl is recomputed on each read,
 * while the readonly fields are fixed once when the type initializes.
 */
using Sage.Zenvato.Network.Common.Helpers;

namespace Sage.Zenvato.Network.Common
{
    public static class ServiceConstants
    {
        public static string CommandListenerUrl => $"http://localhost:{NetworkServiceConfigHelper.ServicePort}/Sage.Zenvato.Network.Connector/CommandListener/";

        public static readonly string Network_Connector_Base_Service_Name = "Sage 50 Connect Service";
        public static readonly string Network_Connector_Service_Name = $"{Network_Connector_Base_Service_Name} {CopyrightAndVersionInfo.AssemblyVersion.Split('.').GetValue(0)}";

        /// <summary>
        /// The doubled braces leave a literal {0} for string.Format to fill with a host name.
        /// </summary>
        public static readonly string UnformattedServiceUrl = $"http://{{0}}:{NetworkServiceConfigHelper.ServicePort}/Sage.Zenvato.Network.Connector/SettingsListener/";
    }
}
