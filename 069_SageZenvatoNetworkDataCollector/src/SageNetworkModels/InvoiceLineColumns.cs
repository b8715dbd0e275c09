/*
 * Lists the string keys for invoice line fields, covering product and quantity data, tax and
 * account references, and three address blocks for origin, bill-to and ship-to. Each address block
 * has a third line plus latitude and longitude keys, which the invoice header keys lack. ErpKey,
 * OnMatchAction, Created and Modified share their text with the same-named keys in the invoice and
 * payment column classes.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class InvoiceLineColumns
{
    public const string ErpKey = "erpKey";
    /// <summary>
    /// Holds the text "invoiceErpKey", the same text PaymentAppliedColumns uses for its invoice
    /// reference key.
    /// </summary>
    public const string InvoiceErpKey = "invoiceErpKey";
    public const string LineNumber = "lineNumber";
    public const string OnMatchAction = "onMatchAction";
    public const string NetworkId = "networkId";
    public const string InvoiceNetworkId = "invoiceNetworkId";
    public const string ProductCode = "productCode";
    /// <summary>
    /// MaxLengthLimits defines InvoiceLine_Description as 255, the only length limit there named
    /// for invoice lines.
    /// </summary>
    public const string Description = "description";
    public const string UnitMeasureCode = "unitMeasureCode";
    public const string UnitPrice = "unitPrice";
    public const string Quantity = "quantity";
    public const string QuantityShipped = "quantityShipped";
    public const string QuantityReceived = "quantityReceived";
    public const string TotalAmount = "totalAmount";
    public const string ExemptionCode = "exemptionCode";
    public const string ReportingDate = "reportingDate";
    public const string OriginAddressLine1 = "originAddressLine1";
    public const string OriginAddressLine2 = "originAddressLine2";
    public const string OriginAddressLine3 = "originAddressLine3";
    public const string OriginAddressCity = "originAddressCity";
    public const string OriginAddressRegion = "originAddressRegion";
    public const string OriginAddressPostalCode = "originAddressPostalCode";
    public const string OriginAddressCountry = "originAddressCountry";
    public const string OriginAddressLatitude = "originAddressLatitude";
    public const string OriginAddressLongitude = "originAddressLongitude";
    public const string BillToAddressLine1 = "billToAddressLine1";
    public const string BillToAddressLine2 = "billToAddressLine2";
    public const string BillToAddressLine3 = "billToAddressLine3";
    public const string BillToAddressCity = "billToAddressCity";
    public const string BillToAddressRegion = "billToAddressRegion";
    public const string BillToAddressPostalCode = "billToAddressPostalCode";
    public const string BillToAddressCountry = "billToAddressCountry";
    public const string BillToAddressLatitude = "billToAddressLatitude";
    public const string BillToAddressLongitude = "billToAddressLongitude";
    public const string ShipToAddressLine1 = "shipToAddressLine1";
    public const string ShipToAddressLine2 = "shipToAddressLine2";
    public const string ShipToAddressLine3 = "shipToAddressLine3";
    public const string ShipToAddressCity = "shipToAddressCity";
    public const string ShipToAddressRegion = "shipToAddressRegion";
    public const string ShipToAddressPostalCode = "shipToAddressPostalCode";
    public const string ShipToAddressCountry = "shipToAddressCountry";
    public const string ShipToAddressLatitude = "shipToAddressLatitude";
    public const string ShipToAddressLongitude = "shipToAddressLongitude";
    public const string Created = "created";
    public const string Modified = "modified";
    /// <summary>
    /// nameof makes these three keys PascalCase ("TaxCode", "TaxRate", "Location"); PaymentColumns
    /// spells its tax code key as camelCase "taxCode", so the two classes do not share that text.
    /// </summary>
    public const string TaxCode = nameof(TaxCode);
    public const string TaxRate = nameof(TaxRate);
    public const string Location = nameof(Location);
    /// <summary>
    /// Unlike the invoice header, lines have base-currency keys only for sales tax and net amount;
    /// unit price and total amount have none.
    /// </summary>
    public const string BaseCurrencySalesTaxAmount = "baseCurrencySalesTaxAmount";
    public const string AccountNumber = "accountNumber";
    public const string SalesTaxAmount = "salesTaxAmount";
    public const string FinancialAccountErpKey = "financialAccountErpKey";
    public const string NetAmount = "netAmount";
    public const string BaseCurrencyNetAmount = "baseCurrencyNetAmount";
    /// <summary>
    /// TaxUid and TaxPointDate have the same text as the matching invoice header keys.
    /// </summary>
    public const string TaxUid = "taxUid";
    public const string TaxPointDate = "taxPointDate";
}
