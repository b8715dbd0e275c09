/*
 * Builds a query that selects chart GUIDs whose AccountType matches any of the stored types, with
 * one ? placeholder per type.
 */
using System.Collections.Generic;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    public class AccountTypeExistsQuerySettings : QuerySettings
    {
        public AccountTypeExistsQuerySettings(AccountTypes accountType)
        {
            m_accountTypes = new List<AccountTypes>();
            m_accountTypes.Add(accountType);
        }

        /// <summary>
        /// Both constructors copy into a new list, so later edits to the caller's list do not
        /// change the query.
        /// </summary>
        public AccountTypeExistsQuerySettings(List<AccountTypes> accountTypes)
        {
            m_accountTypes = new List<AccountTypes>();
            m_accountTypes.AddRange(accountTypes);
        }

        private List<AccountTypes> m_accountTypes;

        public virtual string QueryString
        {
            get
            {
                StringBuilder queryString = new StringBuilder(string.Format(s_queryStringBegin, "GUID", "Chart"));

                for (int i = 0; i < m_accountTypes.Count; ++i)
                    queryString.Append(string.Format(s_queryStringContinue, "AccountType"));

                // Drops the trailing " OR " of four characters; with two types the result is
                // SELECT GUID FROM Chart WHERE AccountType = ? OR AccountType = ?.
                return queryString.ToString(0, queryString.Length - 4);
            }
        }

        private const string
            s_queryStringBegin = "SELECT {0} FROM {1} WHERE ",
            s_queryStringContinue = "{0} = ? OR ";

        /// <summary>
        /// Returns the internal list itself, so adding to it adds a placeholder on the next
        /// QueryString read.
        /// </summary>
        public virtual List<AccountTypes> AccountTypes { get { return this.m_accountTypes; } }
    } // class AccountTypeExistsQuerySettings
} // namespace Sage.Zenvato.Common
