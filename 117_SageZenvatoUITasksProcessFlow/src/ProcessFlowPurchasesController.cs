/*
 * Ties the process-flow controller to the purchases dialog through its model and reports the
 * purchases tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowPurchasesController : ProcessFlowControllerBase
    {
        public ProcessFlowPurchasesController()
        {
            m_Model = new ProcessFlowModel ( DialogID.PURCHASES_DIALOG );
        }

        /// <summary>
        /// The value is a constant, so every instance reports the same code.
        /// </summary>
        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_PURCHASES;   } 
        }
    }
}
