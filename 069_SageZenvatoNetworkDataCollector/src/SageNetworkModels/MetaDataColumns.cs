/*
 * Holds metadata field keys, each produced by nameof and so PascalCase; the key text "SDKVersion"
 * differs in case from the member name MetaDataConstants.SdkVersion.
 */
#nullable enable

namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class MetaDataColumns
{
    public const string ConnectorVersion = nameof(ConnectorVersion);
    public const string ModelVersion = nameof(ModelVersion);
    public const string SDKVersion = nameof(SDKVersion);
    public const string Validated = nameof(Validated);
    public const string ProductName = nameof(ProductName);
    public const string ProductVersion = nameof(ProductVersion);
}
