/*
 * A non-sortable checkbox grid column whose cell template is a SageCheckBoxGridCell unless a
 * derived class passes another template.
 */
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	public class SageCheckBoxGridColumn : DataGridViewCheckBoxColumn
	{
		public SageCheckBoxGridColumn()
			:this(new SageCheckBoxGridCell())
		{
		}

		protected SageCheckBoxGridColumn(DataGridViewCell cellTemplate)
		{
			SortMode = DataGridViewColumnSortMode.NotSortable;
			CellTemplate = cellTemplate;
		}
	}
}
