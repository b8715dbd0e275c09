/*
 * Holds the string keys that name each invoice header field, so code that reads or writes invoice
 * records can use one shared spelling per column instead of literals. Most values are camelCase
 * literals; a few come from nameof and so are PascalCase, which means their text changes if the
 * constant is renamed. The keys for ErpKey and OnMatchAction have the same text as in the invoice
 * line, payment and payment-applied column classes.
 */
#nullable enable

namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class InvoiceColumns
{
    public const string ErpKey = "erpKey";
    /// <summary>
    /// nameof yields "CompanyErpKey" with a capital C, unlike PaymentColumns.CompanyErpKey, which
    /// is "companyErpKey", so the two keys do not share the same text.
    /// </summary>
    public const string CompanyErpKey = nameof(CompanyErpKey);
    public const string CustomerErpKey = nameof(CustomerErpKey);
    /// <summary>
    /// Inside this class the simple name InvoiceTypeCode binds to this constant, not to the
    /// InvoiceTypeCode class of type values, so that class must be qualified when used here.
    /// </summary>
    public const string InvoiceTypeCode = "invoiceTypeCode";
    public const string OnMatchAction = "onMatchAction";
    public const string CurrencyRate = "currencyRate";
    public const string NetworkId = "networkId";
    public const string CompanyNetworkId = "companyNetworkId";
    public const string CustomerNetworkId = "customerNetworkId";
    public const string SalespersonName = "salespersonName";
    public const string PurchaseOrderCode = "purchaseOrderCode";
    public const string ReferenceCode = "referenceCode";
    public const string SalespersonCode = "salespersonCode";
    public const string InvoiceStatusCode = "invoiceStatusCode";
    public const string TermsCode = "termsCode";
    public const string SpecialTerms = "specialTerms";
    public const string CurrencyCode = "currencyCode";
    public const string TotalAmount = "totalAmount";
    public const string SalesTaxAmount = "salesTaxAmount";
    public const string DiscountAmount = "discountAmount";
    public const string OutstandingBalanceAmount = "outstandingBalanceAmount";
    public const string InvoiceDate = "invoiceDate";
    public const string DiscountDate = "discountDate";
    public const string PostedDate = "postedDate";
    public const string InvoiceClosedDate = "invoiceClosedDate";
    public const string PaymentDueDate = "paymentDueDate";
    public const string ImportedDate = "importedDate";
    public const string OriginAddressLine1 = "originAddressLine1";
    public const string OriginAddressLine2 = "originAddressLine2";
    public const string OriginAddressCity = "originAddressCity";
    public const string OriginAddressRegion = "originAddressRegion";
    public const string OriginAddressPostalCode = "originAddressPostalCode";
    public const string OriginAddressCountry = "originAddressCountry";
    public const string IsVoided = "isVoided";
    public const string InDispute = "inDispute";
    public const string PreferredDeliveryMethod = "preferredDeliveryMethod";
    /// <summary>
    /// Each amount key above (total, sales tax, discount, outstanding balance) has a baseCurrency
    /// counterpart here; net and shipping amounts get theirs further down.
    /// </summary>
    public const string BaseCurrencyTotalAmount = "baseCurrencyTotalAmount";
    public const string BaseCurrencySalesTaxAmount = "baseCurrencySalesTaxAmount";
    public const string BaseCurrencyDiscountAmount = "baseCurrencyDiscountAmount";
    public const string BaseCurrencyOutstandingBalanceAmount = "baseCurrencyOutstandingBalanceAmount";
    public const string IsEInvoice = "isEInvoice";
    public const string IsDraft = "isDraft";
    public const string OnHold = "onHold";
    public const string SendImmediately = "sendImmediately";
    public const string Created = "created";
    public const string Modified = "modified";
    /// <summary>
    /// These four keys come from nameof, so their text is the PascalCase member name, for example
    /// "WorkflowStatusId", and renaming a constant changes its key.
    /// </summary>
    public const string WorkflowStatusId = nameof(WorkflowStatusId);
    public const string WorkflowStatusNotes = nameof(WorkflowStatusNotes);
    public const string WorkflowStatusCode = nameof(WorkflowStatusCode);
    public const string WorkflowStatusReasonCode = nameof(WorkflowStatusReasonCode);
    public const string NetAmount = "netAmount";
    public const string BaseCurrencyNetAmount = "baseCurrencyNetAmount";
    public const string TaxUid = "taxUid";
    public const string TaxPointDate = "taxPointDate";
    public const string ShippingAmount = "shippingAmount";
    public const string BaseCurrencyShippingAmount = "baseCurrencyShippingAmount";
    public const string PlannedPaymentDate = "plannedPaymentDate";
}
