using System;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Signals that a source record could not be mapped to the target system. The inner exception
    /// is restricted to ApplicationException.
    /// </summary>
    public class QBToPTMappingException : ApplicationException
    {
        // Default constructor for exception.
        public QBToPTMappingException() { }

        // Constuctor superceeds default message.
        public QBToPTMappingException(string message) : base( message ) { }

        // Constructor supercedes default message and records the inner exception.
        public QBToPTMappingException(string message, ApplicationException innerException) : base ( message, innerException ) { }
    }
}
