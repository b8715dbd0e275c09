/*
 * Column names for rows linking a credit memo to the invoice it is applied to, with the applied
 * amount and the entry number.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class CreditMemoAppliedColumns
    {
        public const string ErpKey = "erpKey";

        public const string InvoiceErpKey = "invoiceErpKey";

        /// <summary>
        /// Refers to the credit memo's own invoice key, distinct from invoiceErpKey, which is the
        /// target invoice.
        /// </summary>
        public const string CreditMemoInvoiceErpKey = "creditMemoInvoiceErpKey";

        public const string EntryNumber = "entryNumber";

        public const string ApplyToInvoiceDate = "applyToInvoiceDate";

        public const string CreditMemoAppliedAmount = "creditMemoAppliedAmount";

        public const string NetworkId = "networkId";

        public const string InvoiceNetworkId = "invoiceNetworkId";
        
        public const string Created = "created";

        public const string Modified = "modified";

        public const string OnMatchAction = "onMatchAction";
    }
}
