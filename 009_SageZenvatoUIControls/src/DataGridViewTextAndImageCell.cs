/*
 * Extends the grid's text-box cell so that an image is drawn at the left edge of the cell, ahead
 * of the text. The image comes from the cell itself, or, when the cell has none, from its owning
 * DataGridViewTextAndImageColumn. Sizing and painting both pass the style through
 * AdjustStyleForImage first. That method widens the left padding by the image width, so the text
 * is measured and drawn to the right of the space the image takes.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    public class DataGridViewTextAndImageCell : DataGridViewTextBoxCell
    {
        private Image imageValue;
        private Size imageSize;

        public override object Clone()
        {
            // The grid clones the template cell for new rows, so both fields are copied here; the
            // Image reference is shared between the copies, not duplicated.
            DataGridViewTextAndImageCell c = base.Clone() as DataGridViewTextAndImageCell;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }

        public Image Image
        {
            get
            {
                Image returnValue = null;
                // A cell outside a DataGridViewTextAndImageColumn only shows its own image; inside
                // one, a null cell image falls back to the column's image.
                if (OwningColumn == null || OwningTextAndImageColumn == null)
                {
                    returnValue = imageValue;
                }
                else if (imageValue != null)
                {
                    returnValue = imageValue;
                }
                else
                {
                    returnValue = OwningTextAndImageColumn.Image;
                }
                return returnValue;
            }
            set
            {
                if (this.imageValue != value)
                {
                   this.imageValue = value;
                   // imageSize is cached for AdjustStyleForImage and becomes Size.Empty when the
                   // image is cleared.
                   this.imageSize = value != null ? value.Size : Size.Empty;
                }
            }
        }

        private DataGridViewCellStyle AdjustStyleForImage(DataGridViewCellStyle cellStyle)
        {
            // Works on a clone so the style object passed in by the grid is not altered.
            DataGridViewCellStyle adjustedStyle = cellStyle.Clone();

            if (this.Image != null)
            {
                // Example: left padding 3 and a 16-pixel-wide image give a new left padding of
                // 3*2+16 = 22; top, right and bottom are kept.
                adjustedStyle.Padding = new Padding(
                    cellStyle.Padding.Left * 2 + imageSize.Width,
                    cellStyle.Padding.Top,
                    cellStyle.Padding.Right,
                    cellStyle.Padding.Bottom);
            }

            return adjustedStyle;
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            return base.GetPreferredSize(graphics, AdjustStyleForImage(cellStyle), rowIndex, constraintSize);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The base draws background, border and text using the widened padding, leaving the
            // left area free; the image is then drawn over it.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, AdjustStyleForImage(cellStyle), advancedBorderStyle, paintParts);

            if (Image != null)
            {
                // The container and SetClip keep the image inside this cell; EndContainer restores
                // the previous clip and state before other cells paint.
                System.Drawing.Drawing2D.GraphicsContainer c = graphics.BeginContainer();
                graphics.SetClip(cellBounds);


                Point pt = cellBounds.Location;
                // Uses the unadjusted left padding and centres vertically: a 20-pixel-high cell
                // and a 16-pixel image give a top offset of (20-16)/2 = 2.
                pt.Offset(cellStyle.Padding.Left, (cellBounds.Height - Image.Height) / 2);

                graphics.DrawImageUnscaled(Image, pt);
                graphics.EndContainer(c);
            }
        }

        /// <summary>
        /// Null when the cell has no column or the column is of another type.
        /// </summary>
        private DataGridViewTextAndImageColumn OwningTextAndImageColumn
        {
            get { return this.OwningColumn as DataGridViewTextAndImageColumn; }
        }
    }
}
