/*
 * Defines an ApplicationException subtype for payroll tax errors; it adds no state, so callers can
 * catch it by type.
 */
using System;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Summary description for InvalidPayrollTaxException.
    /// </summary>
    public class InvalidPayrollTaxException : ApplicationException
    {
        public InvalidPayrollTaxException()
        {
        }

        public InvalidPayrollTaxException(string message)
            :base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its details survive the rewrap.
        /// </summary>
        public InvalidPayrollTaxException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
