/*
 * Internal controller that ties the process flow to the check setup dialog through its model and
 * reports the write-check tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    internal class ProcessFlowWriteCheckController : ProcessFlowControllerBase
    {
        public ProcessFlowWriteCheckController()
        {
            // The dialog ID is SETUP_CHECK_DIALOG, not one named for writing checks.
            m_Model = new ProcessFlowModel ( DialogID.SETUP_CHECK_DIALOG );
        }

        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_WRITE_CHECK;   } 
        }
    }
}
