/*
 * Ties the process-flow controller to the credit memo dialog through its model and reports the
 * vendor credit memo tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowVendorCreditMemoController : ProcessFlowControllerBase
    {
        public ProcessFlowVendorCreditMemoController()
        {
            // The dialog ID is CREDIT_MEMO_DIALOG, not a vendor-specific one.
            m_Model = new ProcessFlowModel ( DialogID.CREDIT_MEMO_DIALOG );
        }

        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_VENDORCREDITMEMO;   } 
        }
    }
}
