/*
 * Draws a status image centred over a cell's normal text. On each paint the cell asks its owning
 * ImageColumn whether this row shows an image, and if so which bitmap and which tooltip text to
 * use. A per-cell HideImage flag can switch the image off for a single row. Values written to the
 * cell are dropped.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This cell can show images accoording to status of the data.
    /// </summary>
    class ImageCell : TextCell
    {
        /// <summary>
        /// Refreshed from the owning column on every paint that shows an image, so it holds the
        /// image of the last row painted.
        /// </summary>
        protected Bitmap CellImageValue
        {
            get { return m_cellImageValue; }
            set { m_cellImageValue = value; }
        }
        private Bitmap m_cellImageValue;

        /// <summary>
        /// Per-cell switch that overrides the column's decision. ShowImage reads it from the cell
        /// instance stored in the grid row, not from this object.
        /// </summary>
        public bool HideImage
        {
            get { return m_hideImage; }
            set { m_hideImage = value; }
        }
        private bool m_hideImage = false;

        /// <summary>
        /// Requires the owning column to be an ImageColumn. Text and background are painted first,
        /// so the image lands on top of them.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            ImageColumn ownerColumn = this.OwningColumn as ImageColumn;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            if (this.ShowImage(rowIndex))
            {
                this.CellImageValue = ownerColumn.CellImageValue(rowIndex);
                this.ToolTipText = ownerColumn.GetStatusString(rowIndex);

                Image img = this.CellImageValue;
                if (img != null)
                {
                    // The container keeps the SetClip call from limiting later painting done by
                    // the grid.
                    GraphicsContainer container = graphics.BeginContainer();
                    Rectangle range = this.CalculateImageClipRectangle(cellBounds, img);
                    graphics.SetClip(range);
                    graphics.DrawImageUnscaled(img, range.Location);
                    graphics.EndContainer(container);
                }
            }
        }

        /// <summary>
        /// Centres the image using integer division. Example: cell at (10,5) sized 100x20 with a
        /// 16x16 image gives x=(100-16)/2+10=52, y=(20-16)/2+5=7 and a clip of 18x17.
        /// </summary>
        protected Rectangle CalculateImageClipRectangle(Rectangle cellBounds, Image image)
        {
            return new Rectangle((cellBounds.Width - image.Width) / 2 + cellBounds.X, (cellBounds.Height - image.Height) / 2 + cellBounds.Y, image.Width + 2, image.Height + 1);
        }

        /// <summary>
        /// Reports success without storing anything, so edits are discarded.
        /// </summary>
        override protected bool SetValue(int rowIndex, object value)
        {
            // we don't want this to be editable
            return true;
        }

        /// <summary>
        /// The row's HideImage flag wins; otherwise the column's ShowImage and its per-row GetValue
        /// must both be true.
        /// </summary>
        private bool ShowImage(int rowIndex)
        {
            ImageColumn owner = this.OwningColumn as ImageColumn;
            ImageCell cell = this.DataGridView.Rows[rowIndex].Cells[owner.Index] as ImageCell;
            if (cell.HideImage)
                return false;

            return owner.ShowImage && owner.GetValue(rowIndex);
        }
    }
}
