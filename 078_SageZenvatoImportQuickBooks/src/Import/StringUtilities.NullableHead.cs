// StringUtilities.NullableHead: 090's transaction processor cuts captured text to the company's field lengths
// and keeps a missing value missing (Head gives an empty text for it).
namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks
{
    public static partial class StringUtilities
    {
        /// <summary>The first <paramref name="length"/> characters of the text; null stays null.</summary>
        public static string NullableHead(string value, int length)
        {
            return value == null ? null : Head(value, length);
        }
    }
}
