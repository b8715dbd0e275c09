/*
 * Lists the dictionary keys for an acquirer's settings, each tagged with the type its value should
 * hold.
 */
namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// Each constant's string equals its field name, so nameof(MerchantId) and MerchantId give the
    /// same key.
    /// </summary>
    public class AcquirerValueKeys
    {
        [KeyName]
        [DataType(typeof(string))]
        public const string MerchantId = @"MerchantId";

        [KeyName]
        [DataType(typeof(string))]
        public const string MerchantKey = @"MerchantKey";

        /// <summary>
        /// AccessPoint and hMainWnd are tagged int, unlike the string keys around them; DataType
        /// only records this, and a boxed value read back must be cast to exactly int.
        /// </summary>
        [KeyName]
        [DataType(typeof(int))]
        public const string AccessPoint = @"AccessPoint";

        [KeyName]
        [DataType(typeof(int))]
        public const string hMainWnd = @"hMainWnd";

        [KeyName]
        [DataType(typeof(string))]
        public const string AcquirerBin = @"AcquirerBin";

        [KeyName]
        [DataType(typeof(string))]
        public const string MerchantNumber = @"MerchantNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string StoreNumber = @"StoreNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string TerminalNumber = @"TerminalNumber";

        [KeyName]
        [DataType(typeof(string))]
        public const string MerchantName = @"MerchantName";

        [KeyName]
        [DataType(typeof(string))]
        public const string MerchantCity = @"MerchantCity";

        [KeyName]
        [DataType(typeof(string))]
        public const string MerchantState = @"MerchantState";

        [KeyName]
        [DataType(typeof(string))]
        public const string SequenceNumber = @"SequenceNumber";
    }
}
