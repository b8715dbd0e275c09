/*
 * Holds the one column name and the fixed base currency value, "USD".
 */
namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    internal static class BaseCurrencyCodeSupport
    {
        public static readonly string[] Columns =
        {
            "baseCurrencyCode"
        };

        public const string BaseCurrencyCode = "USD";
    }
}
