/*
 * Describes a lookup of chart rows by account description: QueryString yields parameterized SQL
 * text, and AcntDescriptionToFind carries the value for its single placeholder.
 */
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    public class AccountRecordNbrForDescriptionSettings : QuerySettings
    {
        public AccountRecordNbrForDescriptionSettings(string accountDescriptionToFind)
        {
            m_accountDescriptionToFind = accountDescriptionToFind;
        }

        private string m_accountDescriptionToFind;

        public virtual string QueryString
        {
            get
            {
                // Four arguments fill the three column slots and the table slot, so the text
                // starts as SELECT GLAcntNumber, AccountType, AccountID FROM Chart WHERE.
                string columns = string.Format(s_queryStringBegin, "GLAcntNumber", "AccountType", "AccountID", "Chart");
                StringBuilder queryString = new StringBuilder(columns);
                queryString.Append(string.Format(s_queryStringContinue, "AccountDescription"));
                return queryString.ToString();
            }
        }
        private const string s_queryStringBegin = "SELECT {0}, {1}, {2} FROM {3} WHERE ";
        private const string s_queryStringContinue = "{0} = ?";

        public string AcntDescriptionToFind { get { return this.m_accountDescriptionToFind; } }
    }
}
