/*
 * Ties the process-flow controller to the receipts dialog through its model and reports the
 * receipts tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowReceiptsController : ProcessFlowControllerBase
    {
        public ProcessFlowReceiptsController()
        {
            m_Model = new ProcessFlowModel ( DialogID.RECEIPTS_DIALOG );
        }

        /// <summary>
        /// The value is a constant, so every instance reports the same code.
        /// </summary>
        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_RECEIPTS;   } 
        }
    }
}
