using System;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// The exception that is thrown when a parse logic error occurs.
    /// </summary>
    public class FormulaRateParseException : Exception
    {
        /// <summary>
        /// FormulaRateParseException constructor
        /// </summary>
        public FormulaRateParseException()
            : base()
        {
        }
    }
}
