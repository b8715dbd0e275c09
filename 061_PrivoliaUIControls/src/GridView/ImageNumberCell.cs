using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// The cell of an <see cref="ImageNumberColumn"/>: the number as a text cell shows it, with the
	/// column's image drawn in the left padding the column reserves for it.
	/// </summary>
	public class ImageNumberCell : TextCell
	{
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			ImageNumberColumn owner = OwningColumn as ImageNumberColumn;
			if (owner == null || owner.Image == null || rowIndex < 0)
				return;

			Bitmap image = owner.Image;
			if (owner.CellImageTransparent)
			{
				image = (Bitmap)image.Clone();
				image.MakeTransparent();
			}
			GraphicsContainer container = graphics.BeginContainer();
			graphics.SetClip(cellBounds);
			int padding = cellStyle.Padding.Left;
			Point point = new Point(cellBounds.X + (padding - image.Width) / 2,
				owner.AlignVCenter ? cellBounds.Y + (cellBounds.Height - image.Height) / 2 : cellBounds.Y + 5);
			graphics.DrawImageUnscaled(image, point);
			graphics.EndContainer(container);
			if (image != owner.Image)
				image.Dispose();
		}
	}
}
