/*
 * Builds a MetaDataDetails record whose version and product fields are fixed strings, so the
 * caller's validation flag is the only part that varies.
 */
namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    using SageConnectorSDK.NetStandard20.Models;
    static class MetaDataHelper
    {
        public static MetaDataDetails GenerateMetaData(bool isValidated)
        {
            return new MetaDataDetails
            {
                ConnectorVersion = "2026.2.00.0234",
                ModelVersion = "1.0",
                SDKVersion = "2024.28.1",
                Validated = isValidated,
                ProductName = "Sage 50 US",
                ProductVersion = "2026.2.00.0234"
            };
        }
    }
}
