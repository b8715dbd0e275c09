using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// A column header with a drop-down button listing "(All)" and the distinct values of the
	/// column; picking one filters the grid's BindingSource to the rows holding it. A click
	/// elsewhere on the header sorts by the column when automatic sorting is on.
	/// </summary>
	public class AutoFilterColumnHeaderCell : DataGridViewColumnHeaderCell
	{
		public const string AllItemsText = "(All)";

		private bool m_filteringEnabled = true;
		private bool m_automaticSortingEnabled = true;
		private string m_selectedFilterValue;

		public AutoFilterColumnHeaderCell()
		{
		}

		/// <summary>Takes over the look and text of the header cell it replaces.</summary>
		public AutoFilterColumnHeaderCell(DataGridViewColumnHeaderCell oldHeaderCell)
		{
			if (oldHeaderCell != null)
			{
				ContextMenuStrip = oldHeaderCell.ContextMenuStrip;
				ErrorText = oldHeaderCell.ErrorText;
				Tag = oldHeaderCell.Tag;
				ToolTipText = oldHeaderCell.ToolTipText;
				Value = oldHeaderCell.Value;
				ValueType = oldHeaderCell.ValueType;
				if (oldHeaderCell.HasStyle)
					Style = oldHeaderCell.Style;
			}
		}

		public bool FilteringEnabled
		{
			get { return m_filteringEnabled; }
			set { m_filteringEnabled = value; DataGridView?.InvalidateCell(this); }
		}

		public bool AutomaticSortingEnabled
		{
			get { return m_automaticSortingEnabled; }
			set { m_automaticSortingEnabled = value; }
		}

		/// <summary>The value the rows are filtered on; null when all rows show.</summary>
		public string SelectedFilterValue
		{
			get { return m_selectedFilterValue; }
		}

		public override object Clone()
		{
			AutoFilterColumnHeaderCell cell = base.Clone() as AutoFilterColumnHeaderCell;
			cell.m_filteringEnabled = m_filteringEnabled;
			cell.m_automaticSortingEnabled = m_automaticSortingEnabled;
			return cell;
		}

		/// <summary>The grid's data as a filterable list, when it is bound through a BindingSource.</summary>
		private BindingSource Source
		{
			get { return DataGridView == null ? null : DataGridView.DataSource as BindingSource; }
		}

		/// <summary>"(All)" followed by the distinct shown values of the column, sorted.</summary>
		public List<string> GetFilterValues()
		{
			List<string> values = new List<string>();
			if (DataGridView == null || OwningColumn == null)
				return values;
			SortedSet<string> distinct = new SortedSet<string>(StringComparer.CurrentCultureIgnoreCase);
			foreach (DataGridViewRow row in DataGridView.Rows)
			{
				if (row.IsNewRow)
					continue;
				object formatted = row.Cells[OwningColumn.Index].FormattedValue;
				distinct.Add(formatted == null ? string.Empty : formatted.ToString());
			}
			values.Add(AllItemsText);
			values.AddRange(distinct);
			return values;
		}

		/// <summary>
		/// Shows only the rows whose value in this column is the one given ("(All)" or null shows
		/// every row). Needs a BindingSource over a list that supports filtering.
		/// </summary>
		public void ApplyFilter(string value)
		{
			BindingSource source = Source;
			if (source == null || !source.SupportsFiltering)
				throw new NotSupportedException("The grid's data does not support filtering.");
			string property = OwningColumn.DataPropertyName;
			if (value == null || value == AllItemsText)
			{
				m_selectedFilterValue = null;
				source.RemoveFilter();
			}
			else
			{
				m_selectedFilterValue = value;
				source.Filter = string.Format("[{0}] = '{1}'", property.Replace("]", @"\]"), value.Replace("'", "''"));
			}
			DataGridView.InvalidateCell(this);
		}

		private Rectangle DropDownButtonBounds(Rectangle cellBounds)
		{
			int size = Math.Min(cellBounds.Height - 4, 16);
			return new Rectangle(cellBounds.Right - size - 3, cellBounds.Top + (cellBounds.Height - size) / 2, size, size);
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			if (FilteringEnabled && (paintParts & DataGridViewPaintParts.ContentBackground) != 0)
			{
				Rectangle button = DropDownButtonBounds(cellBounds);
				ControlPaint.DrawComboButton(graphics, button, ButtonState.Normal);
				if (m_selectedFilterValue != null)
					graphics.DrawRectangle(SystemPens.Highlight, button);
			}
		}

		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			Rectangle bounds = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
			Rectangle button = DropDownButtonBounds(new Rectangle(Point.Empty, bounds.Size));
			if (FilteringEnabled && e.Button == MouseButtons.Left && button.Contains(e.Location))
			{
				ShowFilterList(new Point(bounds.Left, bounds.Bottom));
				return;
			}
			base.OnMouseDown(e);
		}

		protected override void OnClick(DataGridViewCellEventArgs e)
		{
			base.OnClick(e);
			if (!AutomaticSortingEnabled || DataGridView == null || OwningColumn == null)
				return;
			if (OwningColumn.SortMode != DataGridViewColumnSortMode.Automatic)
			{
				ListSortDirection direction = (DataGridView.SortedColumn == OwningColumn && SortGlyphDirection == SortOrder.Ascending)
					? ListSortDirection.Descending : ListSortDirection.Ascending;
				DataGridView.Sort(OwningColumn, direction);
			}
		}

		private void ShowFilterList(Point location)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (string item in GetFilterValues())
			{
				ToolStripMenuItem menuItem = new ToolStripMenuItem(item);
				menuItem.Checked = (item == (m_selectedFilterValue ?? AllItemsText));
				menuItem.Click += delegate { ApplyFilter(item); };
				menu.Items.Add(menuItem);
			}
			menu.Closed += delegate { menu.BeginInvoke(new MethodInvoker(menu.Dispose)); };
			menu.Show(DataGridView, location);
		}
	}
}
