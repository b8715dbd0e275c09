/*
 * Selects account types between two AccountType bounds supplied together at construction. Either
 * end can be changed later through the setters. The class stores the bounds as given and leaves
 * ordering, comparison and inclusiveness to the code that applies the filter.
 */
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Common.Filter
{
    public class AccountTypeRange : AccountTypeSelection
    {
        private AccountType m_startAt;
        private AccountType m_endAt;

        public AccountTypeRange(AccountType startAt, AccountType endAt)
        {
            this.m_startAt = startAt;
            this.m_endAt = endAt;
        }

        public AccountType EndAt
        {
            get
            {
                return m_endAt;
            }
            set
            {
                m_endAt = value;
            }
        }

        public AccountType StartAt
        {
            get
            {
                return m_startAt;
            }
            set
            {
                m_startAt = value;
            }
        }  
    }
}
