using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// Holds an account ID together with the description of its account type.
	/// </summary>
	public class IncorrectAccountTypeArgs
	{
	#region *** Properties ***
		private string m_accountID;
		private DataTypes.AccountType m_incorrectAccountType;

		public string AccountID{ get{return m_accountID;} }
		public string AccountType{ get{return Account.AccountTypeToString(m_incorrectAccountType);} }
	#endregion

		/// <summary>
		/// Loads the account at construction, so building these args costs one account load.
		/// AccountType describes the type of the loaded account, and AccountID is the ID exactly as
		/// passed in.
		/// </summary>
		public IncorrectAccountTypeArgs(string accountID)
		{
			m_accountID = accountID;
			
			Account acct = new Account();
			acct.Load(accountID);
			
			m_incorrectAccountType = acct.Type;
		}

	}
}
