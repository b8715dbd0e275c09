/*
 * Entity filter carrying one notification rule record number, which is set in the constructor and
 * can be changed through RuleRecordNumber.
 */
namespace Sage.Zenvato.Common.Filter
{
    public class NotificationRecipientFilter : Sage.DALRONO.RALNONO.Framework.Common.EntityFilter
    {
        private int m_ruleRecordNumber;

		/// <summary>
		/// No range check is made, so zero or negative numbers are stored as given.
		/// </summary>
		public NotificationRecipientFilter(int ruleRecordNumber)
		{
		    m_ruleRecordNumber = ruleRecordNumber;
		}

        public int RuleRecordNumber
        {
            get { return m_ruleRecordNumber; }
            set { m_ruleRecordNumber = value; }
        }
    }
}
