/*
 * Ties the process-flow controller to the purchase order dialog through its model and reports the
 * purchase order tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowPurchaseOrderController : ProcessFlowControllerBase
    {
        public ProcessFlowPurchaseOrderController()
        {
            // The model is kept in the inherited m_Model field.
            m_Model = new ProcessFlowModel ( DialogID.PURCHASE_ORDER_DIALOG );
        }

        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_PURCHASE_ORDER;   } 
        }
    }
}
