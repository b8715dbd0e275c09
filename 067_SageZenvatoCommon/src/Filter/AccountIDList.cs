/*
 * Selects accounts by an explicit ArrayList of IDs. The parameterless constructor starts with an
 * empty list. The other keeps the caller's list object itself, so later edits to that list show
 * through and a null argument stays null.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Common.Filter
{
    public class AccountIDList : AccountSelection
    {
        private System.Collections.ArrayList m_accountsToInclude;

        public AccountIDList()
        {
            this.m_accountsToInclude = new System.Collections.ArrayList();
        }

        public AccountIDList(System.Collections.ArrayList accounts)
        {
            this.AccountIDsToInclude = accounts;
        }

        public System.Collections.ArrayList AccountIDsToInclude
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
