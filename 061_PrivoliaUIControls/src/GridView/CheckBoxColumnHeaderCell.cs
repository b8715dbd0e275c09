using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// A column header holding a check box that checks or clears the whole column: a click on the
	/// box flips it and raises <see cref="OnCheckedBoxClicked"/> with the new state; when the grid's
	/// rows are removed the box is cleared.
	/// </summary>
	public class CheckBoxColumnHeaderCell : DataGridViewColumnHeaderCell
	{
		private bool m_checked;
		private Point m_checkBoxLocation;
		private Size m_checkBoxSize;

		public event CheckBoxClickedHandler OnCheckedBoxClicked;

		public bool Checked
		{
			get { return m_checked; }
			set
			{
				if (m_checked != value)
				{
					m_checked = value;
					DataGridView?.InvalidateCell(this);
				}
			}
		}

		/// <summary>Clears the box once the grid has no rows left.</summary>
		public void OnDataGridLinesClear(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			DataGridView grid = sender as DataGridView ?? DataGridView;
			if (grid != null && grid.Rows.Count == 0)
				Checked = false;
		}

		/// <summary>Flips the box and tells the column, as a click on it does.</summary>
		public void Toggle()
		{
			Checked = !m_checked;
			if (OnCheckedBoxClicked != null)
				OnCheckedBoxClicked(new CheckBoxHeaderCellEventArgs(m_checked));
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			CheckBoxState state = m_checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
			m_checkBoxSize = CheckBoxRenderer.GetGlyphSize(graphics, state);
			Point location = new Point(cellBounds.Location.X + (cellBounds.Width - m_checkBoxSize.Width) / 2,
				cellBounds.Location.Y + (cellBounds.Height - m_checkBoxSize.Height) / 2);
			m_checkBoxLocation = new Point(location.X - cellBounds.X, location.Y - cellBounds.Y);
			CheckBoxRenderer.DrawCheckBox(graphics, location, state);
		}

		protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
		{
			Rectangle box = new Rectangle(m_checkBoxLocation, m_checkBoxSize);
			if (e.Button == MouseButtons.Left && box.Contains(e.Location))
				Toggle();
			base.OnMouseClick(e);
		}

		public override object Clone()
		{
			CheckBoxColumnHeaderCell cell = base.Clone() as CheckBoxColumnHeaderCell;
			cell.m_checked = m_checked;
			return cell;
		}
	}
}
