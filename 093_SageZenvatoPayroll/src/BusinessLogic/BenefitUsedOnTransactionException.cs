using System;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// This exception class is thrown when an anomaly occurs while using a Payroll Benefit.
	/// For example: if an user wants to delete a Payroll Benefit on which a transaction is done,
	/// we will have to throw this exception.
	/// </summary>
	internal class BenefitUsedOnTransactionException : System.ApplicationException
	{
    #region *** Constructors ***

		// This constructor is used when we throw an exception using the instance of that class.
		public BenefitUsedOnTransactionException() : base() 
		{
		}

		// This constructor is used when we throw an exception and want to pass the name 
		// of the Exception.
		public BenefitUsedOnTransactionException(string message) : base (message)
		{
		}

		// This constructor is used when the catch block gets the exception of this type
		// and wants to throw the same.
		public BenefitUsedOnTransactionException(string message, Exception innerException) : base (message, innerException)
		{
		}

    #endregion
	}
}
