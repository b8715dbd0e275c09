/*
 * Ties the process-flow controller to the sales invoice dialog through its model and reports the
 * sales invoice tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowSalesInvoiceController : ProcessFlowControllerBase
    {
        public ProcessFlowSalesInvoiceController()
        {
            // The model is kept in the inherited m_Model field.
            m_Model = new ProcessFlowModel ( DialogID.SALES_INVOICE_DIALOG );
        }

        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_SALESINVOICE;   } 
        }
    }
}
