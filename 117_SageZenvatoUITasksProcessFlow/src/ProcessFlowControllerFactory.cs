using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    /// <summary>
    /// The controller of a Track It panel for the status code type that its host window passes.
    /// </summary>
    public static class ProcessFlowControllerFactory
    {
        public static ProcessFlowControllerBase CreateController(StatusCodeType trackableTransactionType)
        {
            switch (trackableTransactionType)
            {
                case StatusCodeType.TRACK_IT_PAYMENTS: return new ProcessFlowPaymentsController();
                case StatusCodeType.TRACK_IT_PURCHASES: return new ProcessFlowPurchasesController();
                case StatusCodeType.TRACK_IT_PURCHASE_ORDER: return new ProcessFlowPurchaseOrderController();
                case StatusCodeType.TRACK_IT_QUOTE: return new ProcessFlowQuoteController();
                case StatusCodeType.TRACK_IT_RECEIPTS: return new ProcessFlowReceiptsController();
                case StatusCodeType.TRACK_IT_SALESINVOICE: return new ProcessFlowSalesInvoiceController();
                case StatusCodeType.TRACK_IT_SALESORDER: return new ProcessFlowSalesOrderController();
                case StatusCodeType.TRACK_IT_SALESPROPOSAL: return new ProcessFlowSalesProposalController();
                case StatusCodeType.TRACK_IT_VENDORCREDITMEMO: return new ProcessFlowVendorCreditMemoController();
                case StatusCodeType.TRACK_IT_WRITE_CHECK: return new ProcessFlowWriteCheckController();
                default:
                    throw new ArgumentOutOfRangeException("trackableTransactionType", trackableTransactionType, "No Track It panel for this type.");
            }
        }
    }
}
