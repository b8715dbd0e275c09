/*
 * Immutable holder for one account ID string, set by the constructor and read back unchanged
 * through the Account property.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class UndefinedAccountArgs
    {
        private string m_accountID;

        public UndefinedAccountArgs(string AccountID)
        {
            m_accountID = AccountID;
        }

        public string Account
        {
            get
            {
                return m_accountID;
            }
        }
    }
}
