/*
 * Entity filter keyed by one notification rule record number, which is supplied at construction
 * and can be changed later.
 */
namespace Sage.Zenvato.Common.Filter
{
    public class NotificationConditionValueFilter : Sage.DALRONO.RALNONO.Framework.Common.EntityFilter
    {
        private int m_ruleRecordNumber;

		/// <summary>
		/// There is no parameterless constructor, so a rule number must always be supplied.
		/// </summary>
		public NotificationConditionValueFilter(int ruleRecordNumber)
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
