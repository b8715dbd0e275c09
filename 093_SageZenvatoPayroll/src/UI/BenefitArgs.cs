using DataType = Sage.Zenvato.DataTypes;
using System;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// Used while raising benefit related exceptions that are then displayed
    /// on the related wizard page
    /// </summary>
    public class BenefitArgs : EventArgs
    {
        #region public fields
        public ExceptionType exceptionType;
        public PayrollSetupWizardBasePageControl pageControl;
        #endregion
        #region constructor
        /// <summary>
        /// Both values are stored as given, so a null page control reaches the handler unchanged.
        /// </summary>
        public BenefitArgs(ExceptionType type, PayrollSetupWizardBasePageControl ctrl)
        {
            this.exceptionType = type;
            this.pageControl = ctrl;
        }
        #endregion
    }
}
