/*
 * Builds the tooltip for a drop zone box. The box itself becomes the data context, and the tooltip
 * lists the name of every import column linked through the box's mappings.
 */
using System.Collections.Generic;
using System.Windows;

namespace BribeVio
{
	public partial class DropZoneToolTip
	{
		public DropZoneToolTip()
		{
			InitializeComponent();
		}

		public DropZoneToolTip(DropZoneBox dropZoneBox)
		{
			InitializeComponent();

			this.DataContext = dropZoneBox;

			List<string> columns = new List<string>();

			foreach (var m in dropZoneBox.ViewModel.EmployeePropertyMappings)
			{
				foreach (var c in m.ImportColumns)
				{
					columns.Add(c.ColumnName);
				}
			}

			// The link list is collapsed when the box has no linked columns, including when it has
			// no mappings at all.
			this.linkItems.Visibility = columns.Count > 0 ?
				Visibility.Visible :
				Visibility.Collapsed;
			this.linkItems.DataContext = columns;
		}
	}
}
