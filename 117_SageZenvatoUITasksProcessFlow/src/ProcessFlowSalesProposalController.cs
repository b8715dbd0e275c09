/*
 * Ties the process-flow controller to the sales proposal dialog through its model and reports the
 * sales proposal tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowSalesProposalController : ProcessFlowControllerBase
    {
        public ProcessFlowSalesProposalController()
        {
            // The model is kept in the inherited m_Model field.
            m_Model = new ProcessFlowModel ( DialogID.SALES_PROPOSAL_DIALOG );
        }

        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_SALESPROPOSAL;   } 
        }
    }
}
