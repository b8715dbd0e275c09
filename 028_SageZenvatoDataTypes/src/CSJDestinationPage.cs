namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// These represent pages available in CSJ that could be the Destination URL from an external source
	/// </summary>
	public enum CSJDestinationPage : uint
    {
        /// <summary>
        /// Explicit numbers let an external source name a page by its number; keep existing numbers
        /// unchanged.
        /// </summary>
        Default = 0,
        PriteBexLearnMore = 1,
        SageConnectLearnMore = 2,
        AIDocCaptureLearnMore = 3,
        BankFeedsLearnMore = 4,
        InvoicePaymentLearnMore = 5,
        RemoteDataAccessLearnMore = 6
    }
}
