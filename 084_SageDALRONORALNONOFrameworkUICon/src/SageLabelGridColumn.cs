/*
 * Provides a grid column that keeps no settings of its own: the text, markup text and the three
 * hot-spot events are all read from, written to or subscribed on the column's cell template. The
 * constructors install a label cell template, turn sorting off and blank the template's text.
 */
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Represents a column of <see cref="SageLabelGridCell"/> objects within a <see cref="FastGrid"/>.
	/// </summary>
	//####################################################################################################
	public class SageLabelGridColumn : DataGridViewColumn, ISageHotSpotControl
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public SageLabelGridColumn()
			: this(new SageLabelGridCell())
		{
		}

		/// <summary>
		/// Protected Constructor
		/// </summary>
		protected SageLabelGridColumn(DataGridViewCell cellTemplate)
			: base(cellTemplate)

		{
			// NotSortable stops a header click from sorting this column.
			SortMode = DataGridViewColumnSortMode.NotSortable;
			// A derived constructor must pass a SageLabelGridCell or a subclass, because
			// TypedCellTemplate is null for any other cell type and this line would throw.
			TypedCellTemplate.Text = "";
		}

		/// <summary>
		/// The as-cast gives null rather than throwing when CellTemplate is another cell type, and
		/// every member below dereferences it.
		/// </summary>
		protected SageLabelGridCell TypedCellTemplate { get { return CellTemplate as SageLabelGridCell; } }

		
		public string Text
		{
			get { return TypedCellTemplate.Text; }
			set { TypedCellTemplate.Text = value; }
		}

		public string MarkupText
		{
			get { return TypedCellTemplate.MarkupText; }
			set { TypedCellTemplate.MarkupText = value; }
		}

		/// <summary>
		/// Handlers are attached to the template cell only, not to the column.
		/// </summary>
		public event HotSpotEventHandler HotSpotMouseEnter
		{
			add { TypedCellTemplate.HotSpotMouseEnter += value; }
			remove { TypedCellTemplate.HotSpotMouseEnter -= value; }
		}

		public event HotSpotEventHandler HotSpotMouseLeave
		{
			add { TypedCellTemplate.HotSpotMouseLeave += value; }
			remove { TypedCellTemplate.HotSpotMouseLeave -= value; }
		}

		public event HotSpotEventHandler HotSpotClicked
		{
			add { TypedCellTemplate.HotSpotClicked += value; }
			remove { TypedCellTemplate.HotSpotClicked -= value; }
		}
	}
}
