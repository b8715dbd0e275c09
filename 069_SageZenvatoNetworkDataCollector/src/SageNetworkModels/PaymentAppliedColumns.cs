/*
 * Lists keys for records that tie a payment to an invoice, carrying both sides' ErpKey and
 * NetworkId plus a refund key, entry number, apply-to date and applied amount. All values are
 * camelCase literals.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class PaymentAppliedColumns
{
    public const string ErpKey = "erpKey";
    public const string InvoiceErpKey = "invoiceErpKey";
    public const string PaymentErpKey = "paymentErpKey";
    public const string EntryNumber = "entryNumber";
    public const string ApplyToInvoiceDate = "applyToInvoiceDate";
    public const string PaymentAppliedAmount = "paymentAppliedAmount";
    public const string RefundErpKey = "refundErpKey";
    public const string NetworkId = "networkId";
    public const string InvoiceNetworkId = "invoiceNetworkId";
    public const string PaymentNetworkId = "paymentNetworkId";
    public const string Created = "created";
    public const string Modified = "modified";
    public const string OnMatchAction = "onMatchAction";
}
