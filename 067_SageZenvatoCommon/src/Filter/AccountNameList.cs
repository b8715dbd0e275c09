/*
 * Selects accounts by an explicit ArrayList of names. An empty list is created by default. The
 * list constructor stores the caller's object itself rather than a copy, so a null argument or
 * later edits pass straight through.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Common.Filter
{
    public class AccountNameList : AccountSelection
    {
        private System.Collections.ArrayList m_accountsToInclude;

        public AccountNameList()
        {
            this.m_accountsToInclude = new System.Collections.ArrayList();
        }

        public AccountNameList(System.Collections.ArrayList accounts)
        {
            this.AccountNamesToInclude = accounts;
        }

        public System.Collections.ArrayList AccountNamesToInclude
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
    }
}
