/*
 * Holds the four invoice type values, receivable or payable, invoice or credit memo, each written
 * with spaces.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels;

internal static class InvoiceTypeCode
{
    public const string AR_Invoice = "AR Invoice";
    public const string AP_Invoice = "AP Invoice";
    public const string AR_Credit_Memo = "AR Credit Memo";
    public const string AP_Credit_Memo = "AP Credit Memo";
}
