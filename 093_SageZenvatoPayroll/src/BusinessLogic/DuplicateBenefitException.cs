using System;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// This exception class is thrown when the benefit in question is already present
    /// in the database when the user tries to create a new one. 
	/// </summary>
	public class DuplicateBenefitException : System.ApplicationException
	{
    #region *** Constructors ***

		// This constructor is used when we throw an exception using the instance of that class.
		public DuplicateBenefitException() : base() 
		{
		}

		// This constructor is used when we throw an exception and want to pass the name 
		// of the Exception.
		public DuplicateBenefitException(string message) : base (message)
		{
		}

		// This constructor is used when the catch block gets the exception of this type
		// and wants to throw the same.
		public DuplicateBenefitException(string message, Exception innerException) : base (message, innerException)
		{
		}

    #endregion
	}
}
