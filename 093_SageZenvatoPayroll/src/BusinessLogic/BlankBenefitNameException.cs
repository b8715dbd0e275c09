#region *** Using directives ***
using System;
#endregion

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// The exception class that is thrown when the name of the Payroll Benefit is blank.
	/// </summary>
	internal class BlankBenefitNameException : System.ApplicationException
	{
    #region *** Constructors ***

		// This constructor is used when we throw an exception using the instance of that class.
		public BlankBenefitNameException() : base() 
		{
		}

		// This constructor is used when we throw an exception and want to pass the name 
		// of the Exception.
		public BlankBenefitNameException(string message) : base (message)
		{
		}

		// This constructor is used when the catch block gets the exception of this type
		// and wants to throw the same.
		public BlankBenefitNameException(string message, Exception innerException) : base (message, innerException)
		{
		}
    #endregion
	}
}
