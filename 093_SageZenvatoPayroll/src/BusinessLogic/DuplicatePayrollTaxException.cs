/*
 * Declares two exception types derived from ApplicationException, each with the usual three
 * constructors that pass the message and inner exception to the base class; neither adds any state
 * or behavior.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class DuplicatePayrollTaxException : System.ApplicationException
    {
        public DuplicatePayrollTaxException() : base() 
        {
        }

        public DuplicatePayrollTaxException(string message) : base(message) 
        {
        }

        public DuplicatePayrollTaxException(string message, System.Exception innerException) : 
            base(message, innerException) 
        {
        }
    }

    /// <summary>
    /// Internal, so only code in this assembly can catch it by its own type; outside code can only
    /// catch it as an ApplicationException.
    /// </summary>
    internal class DuplicatePayrollTaxNameException : System.ApplicationException
    {
        public DuplicatePayrollTaxNameException() : base() 
        {
        }

        public DuplicatePayrollTaxNameException(string message) : base(message) 
        {
        }

        public DuplicatePayrollTaxNameException(string message, System.Exception innerException) : 
            base(message, innerException) 
        {
        }
    }
}
