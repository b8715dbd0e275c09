using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// A text column whose header offers a filter list of the column's values (an
	/// <see cref="AutoFilterColumnHeaderCell"/>, which GridViewUtility puts in place); the column's
	/// own settings are kept for a header cell set later.
	/// </summary>
	public class AutoFilterTextBoxColumn : TextColumn
	{
		private bool m_filteringEnabled = true;
		private bool m_automaticSortingEnabled = true;

		public AutoFilterTextBoxColumn()
		{
		}

		private AutoFilterColumnHeaderCell FilterHeader
		{
			get { return HeaderCell as AutoFilterColumnHeaderCell; }
		}

		/// <summary>Whether the header shows the filter drop-down.</summary>
		public bool FilteringEnabled
		{
			get { return FilterHeader != null ? FilterHeader.FilteringEnabled : m_filteringEnabled; }
			set
			{
				m_filteringEnabled = value;
				if (FilterHeader != null)
					FilterHeader.FilteringEnabled = value;
			}
		}

		/// <summary>Whether a click on the header sorts the grid by this column.</summary>
		public bool AutomaticSortingEnabled
		{
			get { return FilterHeader != null ? FilterHeader.AutomaticSortingEnabled : m_automaticSortingEnabled; }
			set
			{
				m_automaticSortingEnabled = value;
				if (FilterHeader != null)
					FilterHeader.AutomaticSortingEnabled = value;
			}
		}

		public override object Clone()
		{
			AutoFilterTextBoxColumn column = base.Clone() as AutoFilterTextBoxColumn;
			column.m_filteringEnabled = m_filteringEnabled;
			column.m_automaticSortingEnabled = m_automaticSortingEnabled;
			return column;
		}
	}
}
