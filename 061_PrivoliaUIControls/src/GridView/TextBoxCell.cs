/*
 * Paints the cell as a framed text box inset by the owning TextBoxColumn's padding. The editing
 * control is placed in the same inset rectangle, so it lines up with the drawn box. Both methods
 * read the padding from the owning column without a null check, so that column is expected to be a
 * TextBoxColumn.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Column to box text input like in Text Edit Box
    /// </summary>
    public class TextBoxCell : TextCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            TextBoxColumn text = (this.OwningColumn as TextBoxColumn);
            
            // Empty value and formatted value make the base draw only background and borders, so
            // no text appears under the text box drawn next.
            base.Paint(graphics, cellBounds, cellBounds, rowIndex, cellState, "", "", errorText, cellStyle, advancedBorderStyle, paintParts);

            if (this.ReadOnly == false)
            {
                // With padding 1 and 1, a 100x22 cell at (0,0) gives a box at (1,1) that is 97
                // wide and 19 high.
                Rectangle librarytextRec = new Rectangle(cellBounds.X + text.TextBoxPaddingOnX,
                    cellBounds.Y + text.TextBoxPaddingOnY,
                    cellBounds.Width - text.TextBoxPaddingOnX * 2 - 1,
                    cellBounds.Height - text.TextBoxPaddingOnY * 2 - 1);

                TextBoxRenderer.DrawTextBox(graphics, librarytextRec, string.Format("{0}", formattedValue), cellStyle.Font, System.Windows.Forms.VisualStyles.TextBoxState.Normal);
            }

            // The outline is 1 pixel smaller in width and height because DrawRectangle covers one
            // extra pixel on the right and bottom.
            if (this.RowIndex >= 0 && IsInEditMode == true)
            {
                using (Pen pen = new Pen(Color.DodgerBlue, 1))
                {
                    graphics.DrawRectangle(pen, new Rectangle(cellBounds.Left, cellBounds.Top, cellBounds.Width - 1, cellBounds.Height - 1));   
                }
            }
        }

        public override Rectangle PositionEditingPanel(Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            Rectangle rect = base.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
            TextBoxColumn text = (this.OwningColumn as TextBoxColumn);

            // The same inset as in Paint keeps the editor over the drawn box.
            return new Rectangle(rect.X + text.TextBoxPaddingOnX,
                        rect.Y + text.TextBoxPaddingOnY,
                        rect.Width - text.TextBoxPaddingOnX * 2 - 1,
                        rect.Height - text.TextBoxPaddingOnY * 2 - 1);
        }
    }
}
