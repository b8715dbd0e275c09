#region *** Using directives ***
using System;
#endregion

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// The exception class that is thrown when the user enters the negative value for
	/// the bulit in governmental tax rates.
	/// </summary>
	internal class NegativeValueException : System.ApplicationException
	{
        #region *** Fields ***
        /// <summary>
        /// Set only by the two-argument constructor. With the other constructors it stays null.
        /// </summary>
        public String FieldWithError;
        #endregion

        #region *** Constructors ***

		// This constructor is used when we throw an exception using the instance of that class.
		public NegativeValueException() : base() 
		{
		}


        /// <summary>
        /// The first argument names the field in error, and the second is the exception message.
        /// </summary>
        public NegativeValueException(String fieldError, String message)
            : base(message) 
		{
            FieldWithError = fieldError;
        }

		// This constructor is used when we throw an exception and want to pass the name 
		// of the Exception.
		public NegativeValueException(string message) : base (message)
		{
		}

		// This constructor is used when the catch block gets the exception of this type
		// and wants to throw the same.
		public NegativeValueException(string message, Exception innerException) : base (message, innerException)
		{
		}

        #endregion
	}
}
