#region *** Using directives ***
using System;
#endregion

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// The exception class that is thrown when the limit of the Company Payroll Fields 
	/// set by the user is exceeded.	
	/// </summary>
	internal class CompanyPayrollFldUnavailableException : System.ApplicationException
	{
    #region *** Constructors ***
		/// <summary>
		/// Used when the number of company payroll fields would exceed the set limit.
		/// </summary>
		public CompanyPayrollFldUnavailableException() : base() 
		{
		}

		public CompanyPayrollFldUnavailableException(string message) : base (message)
		{
		}

		public CompanyPayrollFldUnavailableException(string message, Exception innerException) : base (message, innerException)
		{
		}
    #endregion
	}
}
