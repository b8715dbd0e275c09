/*
 * Holds the account criteria of a filter that also carries the hide-inactive setting: one
 * AccountSelection, such as an ID or name list or range, and one AccountTypeSelection. Both start
 * null and are set independently.
 */
namespace Sage.Zenvato.Common.Filter
{
    public class AccountFilter : InActiveFilter
    {
        private AccountSelection m_accountsToInclude;
        private AccountTypeSelection m_accountsTypesToInclude;

        public AccountFilter() : base()
        {
        }

        public AccountSelection AccountsToInclude
        {
            get
            {
                return m_accountsToInclude;
            }
            set
            {
                m_accountsToInclude = value;
            }
        }

        public AccountTypeSelection AccountsTypesToInclude
        {
            get
            {
                return m_accountsTypesToInclude;
            }
            set
            {
                m_accountsTypesToInclude = value;
            }
        }  
    }
}
