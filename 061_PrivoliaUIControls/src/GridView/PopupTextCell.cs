using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// The cell of a <see cref="PopupTextColumn"/>: its text with the column's popup image beside it,
	/// the text kept clear of the image.
	/// </summary>
	public class PopupTextCell : TextCell, IPopupCell
	{
		private bool m_mouseOver;

		public PopupTextCell()
			: base()
		{
		}

		/// <summary>Whether the image is shown in the given row: always, unless the cell is read-only.</summary>
		public virtual bool ShowImage(int rowIndex)
		{
			PopupTextColumn column = OwningColumn as PopupTextColumn;
			return column != null && (!ReadOnly || column.ShowImageForReadOnly);
		}

		/// <summary>Width of the image area: the image's own width, no wider than the column.</summary>
		public virtual int GetImageWidth()
		{
			PopupTextColumn column = OwningColumn as PopupTextColumn;
			if (column == null || column.ImageValue == null)
				return 0;
			return Math.Min(column.ImageValue.Width, column.Width);
		}

		protected override void OnMouseEnter(int rowIndex)
		{
			base.OnMouseEnter(rowIndex);
			m_mouseOver = true;
			DataGridView?.InvalidateCell(this);
		}

		protected override void OnMouseLeave(int rowIndex)
		{
			base.OnMouseLeave(rowIndex);
			m_mouseOver = false;
			DataGridView?.InvalidateCell(this);
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			PopupTextColumn column = OwningColumn as PopupTextColumn;
			bool showImage = rowIndex >= 0 && ShowImage(rowIndex);
			int imageWidth = showImage ? GetImageWidth() : 0;
			if (imageWidth > 0)
			{
				// Keep the text clear of the image.
				Padding padding = cellStyle.Padding;
				cellStyle.Padding = column.ShowImageLeft
					? new Padding(padding.Left + imageWidth, padding.Top, padding.Right, padding.Bottom)
					: new Padding(padding.Left, padding.Top, padding.Right + imageWidth, padding.Bottom);
			}

			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

			if (imageWidth > 0)
			{
				Bitmap image = column.ImageValue;
				if (m_mouseOver && column.HoveredImageValue != null)
					image = column.HoveredImageValue;
				else if ((cellState & DataGridViewElementStates.Selected) != 0 && column.SelectedImageValue != null)
					image = column.SelectedImageValue;

				GraphicsContainer container = graphics.BeginContainer();
				graphics.SetClip(cellBounds);
				int x = column.ShowImageLeft ? cellBounds.X : cellBounds.Right - imageWidth;
				int y = cellBounds.Y + (cellBounds.Height - image.Height) / 2;
				graphics.DrawImageUnscaled(image, x, y);
				graphics.EndContainer(container);
			}
		}
	}
}
