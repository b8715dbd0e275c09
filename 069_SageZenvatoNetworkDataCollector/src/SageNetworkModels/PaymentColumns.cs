/*
 * Lists the string keys for payment header fields, including amounts in transaction and base
 * currency, open, voided and dispute flags, and bank, tax and account references; all are
 * camelCase literals.
 */
#nullable enable

namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class PaymentColumns
{
    public const string ErpKey = "erpKey";
    public const string CompanyErpKey = "companyErpKey";
    /// <summary>
    /// Inside this class PaymentType binds to this constant, so the PaymentType class of "AR
    /// Payment" and "AP Payment" values must be qualified when used here.
    /// </summary>
    public const string PaymentType = "paymentType";
    public const string IsOpen = "isOpen";
    public const string PaymentDate = "paymentDate";
    public const string PostDate = "postDate";
    public const string PaymentAmount = "paymentAmount";
    public const string UnappliedAmount = "unappliedAmount";
    public const string CurrencyRate = "currencyRate";
    /// <summary>
    /// Payment and unapplied amounts each have a base-currency key, alongside CurrencyRate.
    /// </summary>
    public const string BaseCurrencyPaymentAmount = "baseCurrencyPaymentAmount";
    public const string BaseCurrencyUnappliedAmount = "baseCurrencyUnappliedAmount";
    public const string NetworkId = "networkId";
    public const string CompanyNetworkId = "companyNetworkId";
    public const string TenderType = "tenderType";
    /// <summary>
    /// MaxLengthLimits sets Payment_Memo to 75 characters.
    /// </summary>
    public const string MemoText = "memoText";
    public const string CurrencyCode = "currencyCode";
    public const string Created = "created";
    public const string Modified = "modified";
    public const string ReferenceCode = "referenceCode";
    public const string IsVoided = "isVoided";
    public const string InDispute = "inDispute";
    public const string BankAccountId = "bankAccountId";
    public const string TaxCode = "taxCode";
    public const string FinancialAccountCode = "financialAccountCode";
    public const string OnMatchAction = "onMatchAction";
}
