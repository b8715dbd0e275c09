/*
 * Selects account types by an explicit ArrayList of values. The parameterless constructor gives an
 * empty list, while the other keeps the caller's list object, so a null argument leaves the
 * property null.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Common.Filter
{
    public class AccountTypeList : AccountTypeSelection
    {
        private System.Collections.ArrayList m_accountTypesToInclude;

        public AccountTypeList()
        {
            this.m_accountTypesToInclude = new System.Collections.ArrayList();
        }

        public AccountTypeList(System.Collections.ArrayList accounts)
        {
            this.AccountTypesToInclude = accounts;
        }

        public System.Collections.ArrayList AccountTypesToInclude
        {
            get
            {
                return m_accountTypesToInclude;
            }
            set
            {
                m_accountTypesToInclude = value;
            }
        }
    }
}
