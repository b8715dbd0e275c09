/*
 * Paints a link cell with a drop-down arrow bitmap in a 20-pixel strip at its right edge. The
 * hover bitmap is chosen whenever the mouse pointer lies inside that strip. Rows whose bound item
 * is an IActionStatus with NoAction set get no arrow. The mouse handlers toggle underlining and
 * invalidate the cell so Paint runs again and the arrow and underline follow the pointer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Privolia.UI.Controls.GridView
{
    public class SimplyDropDownLinkCell : DataGridViewLinkCell
    {
        protected override void Paint (Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                                     DataGridViewElementStates elementState, object value, object formattedValue,
                                     string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The strip starts 21 pixels left of the right edge and is 20 wide, leaving a 1-pixel
            // gap; for example, a cell at X=100 with width 80 gives a strip from 159 to 179.
            Rectangle buttonRect = new Rectangle(cellBounds.Right - 21, cellBounds.Y, 20, cellBounds.Height);

            base.Paint (graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            //Draw drop down list arrow
            graphics.CompositingQuality = CompositingQuality.HighQuality;

            object dataItem = this.DataGridView.Rows[rowIndex].DataBoundItem;
            if (dataItem != null && dataItem is IActionStatus && (dataItem as IActionStatus).NoAction)
                return;

            Bitmap arrow;
            // Cursor.Position is in screen coordinates; converting it to grid client coordinates
            // puts it in the same space as cellBounds, so Contains can compare them.
            Point pt = this.DataGridView.PointToClient(Cursor.Position);
            if (buttonRect.Contains(pt))
                arrow = Sage50UIControlSupport.GetBitmapByFileName("HWListArrowOv.bmp");
            else
                arrow = Sage50UIControlSupport.GetBitmapByFileName("HWListArrow.bmp");
            // Magenta pixels become transparent so the cell background shows around the arrow.
            arrow.MakeTransparent(Color.Magenta);
            graphics.DrawImage(arrow, buttonRect.Location);
        }

        protected override void OnMouseEnter(int rowIndex)
        {
            this.LinkBehavior = LinkBehavior.AlwaysUnderline;

            object line = this.DataGridView.Rows[rowIndex].DataBoundItem;

            base.OnMouseEnter(rowIndex);
            // Repainting makes the underline change visible right away.
            this.DataGridView.InvalidateCell(this);
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            this.LinkBehavior = LinkBehavior.NeverUnderline;
            this.DataGridView.Cursor = Cursors.Arrow;
            base.OnMouseLeave(rowIndex);
            this.DataGridView.InvalidateCell(this);
        }

        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Repainting on every move lets the arrow switch between normal and hover bitmaps as
            // the pointer crosses the strip's edge.
            this.DataGridView.InvalidateCell(this);
        }
    }
}
