using System;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// An exception class for invalid kAcct values.
    /// </summary>
    public class InvalidkAcctException : ApplicationException
    {
        /// <summary>
        /// Holds the account key that could not be resolved, for handlers that catch this
        /// exception.
        /// </summary>
        private int m_kAcct;

        /// <summary>
        /// Get the kAcct value that caused the exception
        /// </summary>
        public int kAcct
        {
            get { return m_kAcct; }
        }

        /// <summary>
        /// Constructor for InvalidkAcctException with a message
        /// </summary>
        /// <param name="kAcct">The kAcct that was invalid</param>
        public InvalidkAcctException(int kAcct)
        {
            m_kAcct = kAcct;
        }

        /// <summary>
        /// Constructor for InvalidkAcctException with a custom message
        /// </summary>
        /// <param name="message">The custom message we want to show</param>
        /// <param name="kAcct">The kAcct that was invalid</param>
        public InvalidkAcctException(string message, int kAcct) : base(message)
        {
            m_kAcct = kAcct;
        }
    }
}
