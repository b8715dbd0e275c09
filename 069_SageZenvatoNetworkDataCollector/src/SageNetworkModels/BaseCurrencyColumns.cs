/*
 * Column name string for the base currency table.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class BaseCurrencyColumns
    {
        public const string BaseCurrencyCode = "baseCurrencyCode";
    }
}
