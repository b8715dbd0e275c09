// CompanyContext.StartedExclusiveAccess / FinishedExclusiveAccess, which 077's payment download manager listens to
// (it pauses while another user holds the company exclusively).
using System;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class CompanyContext
    {
        public event EventHandler StartedExclusiveAccess;

        public event EventHandler FinishedExclusiveAccess;

        internal void RaiseStartedExclusiveAccess()
        {
            StartedExclusiveAccess?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseFinishedExclusiveAccess()
        {
            FinishedExclusiveAccess?.Invoke(this, EventArgs.Empty);
        }
    }
}
