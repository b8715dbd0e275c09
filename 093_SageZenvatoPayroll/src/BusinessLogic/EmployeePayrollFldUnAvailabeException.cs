#region *** Using directives ***
using System;
#endregion

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// The exception class that is thrown when the limit of the Employee Payroll Fields 
	/// set by the user is exceeded.
	/// </summary>
	internal class EmployeePayrollFldUnAvailabeException : System.ApplicationException
	{
    #region *** Constructors ***
		/// <summary>
		/// Used when the number of employee payroll fields would exceed the set limit.
		/// </summary>
		public EmployeePayrollFldUnAvailabeException() : base() 
		{
		}

		public EmployeePayrollFldUnAvailabeException(string message) : base (message)
		{
		}

		public EmployeePayrollFldUnAvailabeException(string message, Exception innerException) : base (message, innerException)
		{
		}
    #endregion
	}
}
