using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
	{
	/// <summary>
	/// Represents the exception that is thrown when a required account type is missing after import.
	/// </summary>
	public class MissingRequiredAccountTypeException : ApplicationException
		{
		#region member variables

		private AccountType m_accountType;

		#endregion member variables

		#region public properties

		/// <summary>
		/// Gets the account type.
		/// </summary>
		public AccountType AccountType
			{
			get { return m_accountType; }
			}

		#endregion public properties

		#region constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="MissingRequiredAccountTypeException"/> class.
		/// The error message is initialized to an empty string ("").
		/// </summary>
		/// <param name="accountType">Type of the missing account.</param>
		public MissingRequiredAccountTypeException(AccountType accountType)
			: base()
			{
			m_accountType = accountType;
			}

		/// <summary>
		/// Initializes a new instance of the <see cref="MissingRequiredAccountTypeException"/> class.
		/// </summary>
		/// <param name="message">A <see cref="T:System.String"/> that describes the error.</param>
		/// <param name="accountType">Type of the missing account.</param>
		public MissingRequiredAccountTypeException(string message, AccountType accountType)
			: base(message)
			{
			m_accountType = accountType;
			}
		#endregion
		}
	}
