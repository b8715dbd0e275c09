using System;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Summary description for InvalidContributorException.
    /// </summary>
    class InvalidContributorException : System.ApplicationException
    {
        /// <summary>
        /// Parameterless constructor leaves the default exception message; the other overloads pass
        /// a message and an inner exception to the base class.
        /// </summary>
        public InvalidContributorException()
        {
        }
       /// <summary>
       /// InvalidContributorException constructor
       /// </summary>
       /// <param name="message"> </param>
        public InvalidContributorException(string message) 
            :base(message)
        {
        }
        /// <summary>
        /// InvalidContributorException constructor
        /// </summary>
        /// <param name="message"> </param>
        /// <param name="innerException">  </param>
        public InvalidContributorException(string message,Exception innerException) :
        base(message, innerException)
        {
        }        
    }
}
