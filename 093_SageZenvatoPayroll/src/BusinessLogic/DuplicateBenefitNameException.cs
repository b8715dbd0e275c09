using System;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// This exception class is thrown when the name of the benefit is already in use.
	/// </summary>
	internal class DuplicateBenefitNameException : System.ApplicationException
	{
    #region *** Constructors ***

		// This constructor is used when we throw an exception using the instance of that class.
		public DuplicateBenefitNameException() : base() 
		{
		}

		// This constructor is used when we throw an exception and want to pass the name 
		// of the Exception.
		public DuplicateBenefitNameException(string message) : base (message)
		{
		}

		// This constructor is used when the catch block gets the exception of this type
		// and wants to throw the same.
		public DuplicateBenefitNameException(string message, Exception innerException) : base (message, innerException)
		{
		}

    #endregion
	}
}
