namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class MetaDataConstants
    {
        /// <summary>
        /// ConnectorVersion and ProductVersion are the same string here; change each one on its own
        /// when needed.
        /// </summary>
        public const string ConnectorVersion = "2026.2.00.0234";    // internal version
        public const string ModelVersion = "1.0";                   // connector model version the plugin is built according to
        public const string SdkVersion = "2024.28.1";               // connector SDK version the plugin is built with
        public const string ProductName = "Sage 50 US";             // product this plugin extracts data from
        public const string ProductVersion = "2026.2.00.0234";      // product version
    }
}
