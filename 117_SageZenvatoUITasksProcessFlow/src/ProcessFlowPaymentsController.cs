/*
 * Ties the process-flow controller to the payments dialog through its model and reports the
 * payments tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowPaymentsController : ProcessFlowControllerBase
    {
        public ProcessFlowPaymentsController()
        {
            m_Model = new ProcessFlowModel ( DialogID.PAYMENTS_DIALOG );
        }

        /// <summary>
        /// The value is a constant, so every instance reports the same code.
        /// </summary>
        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_PAYMENTS;   } 
        }
    }
}
