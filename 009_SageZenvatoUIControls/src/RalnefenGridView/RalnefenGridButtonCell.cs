using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
	/// <summary>
	/// Implements a RalneFenGridView cell with a button.
	/// </summary>
	public class RalnefenGridButtonCell : DataGridViewButtonCell
	{
		/// <summary>
		/// cell painting
		/// </summary>
		protected override void Paint(Graphics graphics,                                      //The System.Drawing.Graphics used to paint the DataGridViewCell.
			 Rectangle clipBounds,                                 //A System.Drawing.Rectangle that represents the area of the DataGridView that needs to be repainted.
			 Rectangle cellBounds,                                 //A System.Drawing.Rectangle that contains the bounds of the System.Windows.Forms.DataGridViewCell.
			 int rowIndex,                                         //The row index of the cell that is being painted.
			 DataGridViewElementStates elementState,     //A bitwise combination of the System.Windows.Forms.DataGridViewElementStates values that specifies the state of the cell.
			 object value,                                     //The data of the System.Windows.Forms.DataGridViewCell to paint.
			 object formattedValue,                            //The formatted data of the System.Windows.Forms.DataGridViewCell to paint.
			 string errorText,                                 //An error message that is associated with the cell.
			 DataGridViewCellStyle cellStyle,                  //A System.Windows.Forms.DataGridViewCellStyle that contains formatting and style information about the cell.
			 DataGridViewAdvancedBorderStyle advancedBorderStyle,//A System.Windows.Forms.DataGridViewAdvancedBorderStyle that contains border styles for a System.Windows.Forms.DataGridViewCell that can be individually customized.
			 DataGridViewPaintParts paintParts                    //A bitwise combination of the System.Windows.Forms.DataGridViewPaintParts values that specifies which parts of the cell need to be painted.
		   )
		{
			// Read-only cells skip the base painting entirely and draw a disabled button, so
			// clicks still reach the grid but the button looks inert.
			if (ReadOnly)
			{

				// Paint the cell's background.
				if ((paintParts & DataGridViewPaintParts.Background) ==
					DataGridViewPaintParts.Background)
				{
					// The brush is disposed right after the fill; only the background part is
					// honoured when the grid asks for it.
					using (SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor))
						graphics.FillRectangle(cellBackground, cellBounds);
				}

				//Paint the cell's border
				if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
				{
					PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
				}

				//Calculate the area in which the button is to be drawn.
				Rectangle r = cellBounds;
				// BorderWidths returns the border thickness per side in X, Y, Width and Height,
				// not a real rectangle, so those are subtracted from the cell bounds.
				Rectangle bs = BorderWidths(advancedBorderStyle);
				r.X += bs.X;
				r.Y += bs.Y;
				r.Height -= bs.Height;
				r.Width -= bs.Width;

				// Padding shrinks the button area on all four sides, e.g. a 100x24 cell with
				// padding 2 on each side gives a 96x20 button.
				r.Height = r.Height - cellStyle.Padding.Top;
				r.Height = r.Height - cellStyle.Padding.Bottom;
				r.Width = r.Width - cellStyle.Padding.Left;
				r.Width = r.Width - cellStyle.Padding.Right;
				r.X = r.X + cellStyle.Padding.Left;
				r.Y = r.Y + cellStyle.Padding.Top;

				// Paint the pushbutton centered on the calculated rectangle.
				ButtonRenderer.DrawButton(graphics, r, PushButtonState.Disabled);
				// The formattedValue parameter is used for the caption;
				// non-string values draw a button with no caption.
				if (formattedValue is string)
				{
					TextRenderer.DrawText(graphics, (string)formattedValue,
						DataGridView.Font, r, SystemColors.GrayText);
				}
			}
			else
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
		}//eof method		
	}//end class	
}
