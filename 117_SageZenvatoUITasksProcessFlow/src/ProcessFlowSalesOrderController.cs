/*
 * Ties the process-flow controller to the sales order dialog through its model and reports the
 * sales order tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowSalesOrderController : ProcessFlowControllerBase
    {
        public ProcessFlowSalesOrderController()
        {
            m_Model = new ProcessFlowModel ( DialogID.SALES_ORDER_DIALOG );
        }

        /// <summary>
        /// The value is a constant, so every instance reports the same code.
        /// </summary>
        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_SALESORDER;   } 
        }
    }
}
