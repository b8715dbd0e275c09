/*
 * Wraps one row of a UserTaxTable's bracket arrays as an editable model. Each property reads its
 * array slot once, on first get, and keeps the value in a nullable field, and a set only changes
 * that field. PersistChangesToEntity writes back only the values that were read or set, so
 * untouched slots in the table are left as they are.
 */
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	public class UserTaxBracketModel : TaxBracketModel
	{
		#region Fields

		private UserTaxTable m_userTaxTable;
		private int m_index;

		private decimal? m_grossMoreThan;
		private decimal? m_withhold;
		private decimal? m_plusPercent;

		#endregion Fields

		#region Construction and Finalization

		/// <summary>
		/// Nothing is read here, so a bad index only shows up on the first get or on persist.
		/// </summary>
		public UserTaxBracketModel(UserTaxTable userTaxTable, int index)
		{
			m_userTaxTable = userTaxTable;
			m_index = index;
		}

		#endregion Construction and Finalization

		#region Properties

		public decimal GrossMoreThan
		{
			get
			{
				if (m_grossMoreThan == null)
				{
					m_grossMoreThan = m_userTaxTable.GrossMoreThan[m_index];
				}
				return m_grossMoreThan.Value;
			}
			set
			{
				m_grossMoreThan = value;
			}
		}

		public decimal Withhold
		{
			get
			{
				if (m_withhold == null)
				{
					m_withhold = m_userTaxTable.Withhold[m_index];
				}
				return m_withhold.Value;
			}
			set
			{
				m_withhold = value;
			}
		}

		public decimal PlusPercent
		{
			get
			{
				if (m_plusPercent == null)
				{
					m_plusPercent = m_userTaxTable.PlusPercent[m_index];
				}
				return m_plusPercent.Value;
			}
			set
			{
				m_plusPercent = value;
			}
		}

		#endregion Properties

		#region Methods

		public void PersistChangesToEntity()
		{
			if (m_grossMoreThan != null)
			{
				m_userTaxTable.GrossMoreThan[m_index] = m_grossMoreThan.Value;
			}
			if (m_withhold != null)
			{
				m_userTaxTable.Withhold[m_index] = m_withhold.Value;
			}
			if (m_plusPercent != null)
			{
				m_userTaxTable.PlusPercent[m_index] = m_plusPercent.Value;
			}
		}

		#endregion Methods
	}
}
