namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

/// <summary>
/// Maximum lengths of fields imposed by the Connector Model 
/// - Some Field the connector model has set a limit on the length of the field.
/// - This constant class provides those limits that we should consider when 
///     building the string object to pass to the SDK.
/// </summary>
internal static class MaxLengthLimits
{
    // Shared
    public const int ErpKey = 100;
    /// <summary>
    /// A three-letter currency code is the only value that fits.
    /// </summary>
    public const int CurrencyCode = 3;
    public const int ShortAddress = 80;
    public const int LongAddress = 170;
    public const int City = 100;
    public const int StateRegion = 50;
    public const int PostalCode = 10;
    public const int Country = 100;
    /// <summary>
    /// CountryCode holds two-letter codes; Country allows the full name up to 100.
    /// </summary>
    public const int CountryCode = 2;
    public const int PhoneNumber = 20;
    public const int FaxNumber = 20;

    // Attachment Columns
    public const int Attachment_TableKey = 40;

    // Company Columns
    public const int Company_Name = 100;
    /// <summary>
    /// Limits are counted in characters; a longer value needs cutting before it goes to the SDK.
    /// </summary>
    public const int Company_Type = 20;
    public const int Company_TaxID = 30;
    public const int Company_Email = 254;

    // Contact Columns
    public const int Contact_Name = 100;
    public const int Contact_Email = 200;

    // Financial Account Columns
    public const int FA_Code = 255;
    public const int FA_Name = 100;
    public const int FA_Status = 100;
    public const int FA_CashflowType = 25;
    public const int FA_Description = 500;
    public const int FA_Classification = 10;

    // Financial Year Set Columns
    public const int FYS_YearType = 8;

    // Invoice Line Columns
    public const int InvoiceLine_Description = 255;

    // Payment Columns
    public const int Payment_Memo = 75;
}
