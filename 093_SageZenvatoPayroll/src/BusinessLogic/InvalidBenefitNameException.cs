using System;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Summary description for InvalidBenefitNameException.
    /// </summary>
    class InvalidBenefitNameException : System.ApplicationException
    {
        /// <summary>
        /// Parameterless constructor leaves the default exception message.
        /// </summary>
        public InvalidBenefitNameException()
        {
        }
       /// <summary>
       /// InvalidBenefitNameException constructor
       /// </summary>
       /// <param name="message"> </param>
        public InvalidBenefitNameException(string message) 
            :base(message)
        {
        }
        /// <summary>
        /// InvalidBenefitNameException constructor
        /// </summary>
        /// <param name="message"> </param>
        /// <param name="innerException">  </param>
        public InvalidBenefitNameException(string message,Exception innerException) :
        base(message, innerException)
        {
        }        
    }
}
