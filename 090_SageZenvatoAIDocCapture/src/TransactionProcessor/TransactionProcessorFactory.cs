/*
 * Picks the transaction processor for a document type. Each concrete processor is created lazily
 * on first request and then shared by every later caller.
 */
using System;

namespace Sage.Zenvato.AIDocCapture.TransactionProcessor
{
    public class TransactionProcessorFactory
    {
        private static readonly Lazy<CreditMemoTransProcessor> _creditMemoProcessor =
            new Lazy<CreditMemoTransProcessor>(() => new CreditMemoTransProcessor());

        private static readonly Lazy<PurchaseInvoiceTransProcessor> _purchaseInvoiceProcessor =
            new Lazy<PurchaseInvoiceTransProcessor>(() => new PurchaseInvoiceTransProcessor());

        private static readonly Lazy<DefaultTransProcessor> _defaultProcessor =
            new Lazy<DefaultTransProcessor>(() => new DefaultTransProcessor());

        public static ITransactionProcessor GetProcessor(DocumentType type)
        {
            // Only Invoice and CreditMemo have dedicated processors. Unknown, and any other value
            // cast to DocumentType, get the default processor, whose Validate always reports the
            // type as unsupported.
            switch (type)
            {
                case DocumentType.Invoice:
                    return _purchaseInvoiceProcessor.Value;
                case DocumentType.CreditMemo:
                    return _creditMemoProcessor.Value;
                default:
                    return _defaultProcessor.Value;
            }
        }
    }
}
