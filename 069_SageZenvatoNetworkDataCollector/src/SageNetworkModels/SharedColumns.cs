#nullable enable

namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

/// <summary>
/// A collection of columns that are generic and exist across all tables.
/// </summary>
internal static class SharedColumns
{
    /// <summary>
    /// These literals match the OnMatchAction and ErpKey values in each per-table class.
    /// </summary>
    public const string OnMatchAction = "onMatchAction";
    public const string ErpKey = "erpKey";
}
