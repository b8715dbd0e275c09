/*
 * Mirrors UserTaxBracketModel for a ZenvatoTaxTable. GrossMoreThan, Withhold and PlusPercent are
 * pulled from the table's arrays at the given row on first read and held in nullable fields, and a
 * set only updates those fields. Nothing reaches the table until PersistChangesToEntity, which
 * copies back each value that is non-null, meaning it was read or set.
 */
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// Same row cache as the user model, but over a Zenvato tax table. The index must be a valid
	/// row for all three arrays when any value is first read or persisted.
	/// </summary>
	public class ZenvatoTaxBracketModel : TaxBracketModel
	{
		#region Fields

		private ZenvatoTaxTable m_zenvatoTaxTable;
		private int m_index;

		private decimal? m_grossMoreThan;
		private decimal? m_withhold;
		private decimal? m_plusPercent;

		#endregion Fields

		#region Construction and Finalization

		public ZenvatoTaxBracketModel(ZenvatoTaxTable zenvatoTaxTable, int index)
		{
			m_zenvatoTaxTable = zenvatoTaxTable;
			m_index = index;
		}

		#endregion Construction and Finalization

		#region Properties

		public decimal GrossMoreThan
		{
			get
			{
				// Once cached, later reads ignore changes made directly to the table's array.
				if (m_grossMoreThan == null)
				{
					m_grossMoreThan = m_zenvatoTaxTable.GrossMoreThan[m_index];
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
					m_withhold = m_zenvatoTaxTable.Withhold[m_index];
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
					m_plusPercent = m_zenvatoTaxTable.PlusPercent[m_index];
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

		/// <summary>
		/// A value that was never read or set stays null and is skipped; for example, setting only
		/// Withhold writes just Withhold[index].
		/// </summary>
		public void PersistChangesToEntity()
		{
			if (m_grossMoreThan != null)
			{
				m_zenvatoTaxTable.GrossMoreThan[m_index] = m_grossMoreThan.Value;
			}
			if (m_withhold != null)
			{
				m_zenvatoTaxTable.Withhold[m_index] = m_withhold.Value;
			}
			if (m_plusPercent != null)
			{
				m_zenvatoTaxTable.PlusPercent[m_index] = m_plusPercent.Value;
			}
		}

		#endregion Methods
	}
}
