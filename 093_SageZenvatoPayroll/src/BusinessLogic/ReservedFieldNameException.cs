using System;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Exception used when trying to create a field name that is already in use.
    /// </summary>
    public class ReservedFieldNameException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the Sage.Zenvato.Payroll.BusinessLogic.ReservedFieldNameException class.
        /// </summary>
        public ReservedFieldNameException ()
            : base ()
        {
        }
        /// <summary>
        /// Initializes a new instance of the Sage.Zenvato.Payroll.BusinessLogic.ReservedFieldNameException class.
        /// </summary>
        /// <param name="message">Specifies the message used with this exception.</param>
        public ReservedFieldNameException (string message)
            : base (message)
        {
        }
        /// <summary>
        /// Initializes a new instance of the Sage.Zenvato.Payroll.BusinessLogic.ReservedFieldNameException class.
        /// </summary>
        /// <param name="message">Specifies the message used with this exception.</param>
        /// <param name="innerException">Specifies an inner exception to be included as part of this exception.</param>
        public ReservedFieldNameException (string message, Exception innerException)
            : base (message, innerException)
        {
        }
    }
}
