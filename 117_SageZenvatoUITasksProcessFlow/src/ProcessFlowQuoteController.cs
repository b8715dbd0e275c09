/*
 * Ties the process-flow controller to the quote dialog through its model and reports the quote
 * tracking status code.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
    public class ProcessFlowQuoteController : ProcessFlowControllerBase
    {
        public ProcessFlowQuoteController()
        {
            // The model is kept in the inherited m_Model field.
            m_Model = new ProcessFlowModel ( DialogID.QUOTE_DIALOG );
        }

        public override StatusCodeType TrackableTransactionType 
        { 
            get{return StatusCodeType.TRACK_IT_QUOTE;   } 
        }
    }
}
