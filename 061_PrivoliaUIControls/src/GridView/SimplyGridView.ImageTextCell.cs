/*
 * Pairs a text column with a text-box cell that draws a status icon next to its text. At paint the
 * cell reads an InformationType from the row item by reflection, and the column maps that level to
 * an ImageList entry. The column loads that bitmap into its Image property, which resets its
 * default padding. The cell reserves padding on the image side and paints the text. It then draws
 * the image after the text, at the right, or in the left padding strip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace Privolia.UI.Controls.GridView
{
    #region ImageTextColumn

    public class ImageTextColumn : TextColumn
    {
        private Bitmap m_imageValue;
        /// <summary>
        /// Size of the last non-null image; it is not reset when Image becomes null.
        /// </summary>
        private Size m_imageSize;
        private List<object> m_imageList;
        private bool m_cellBitmapTransparent;
        /// <summary>
        /// Minimum width reserved for the image; a wider image widens the reservation.
        /// </summary>
        private int m_minImageWidth;
        private bool m_alignVCenter;
        private bool m_imageAlignRight;

        public ImageTextColumn()
        {
            // Rows created from this column get ImageTextCell clones.
            this.CellTemplate = new ImageTextCell();
        }

        /// <summary>
        /// When the image changes and a style is inherited, the default padding on the image side
        /// becomes max(MinImageWidth, width)+2. Example: a 20-wide image with minimum 16 gives 22.
        /// A null image leaves the padding untouched.
        /// </summary>
        public Bitmap Image
        {
            get { return m_imageValue; }
            set
            {
                if (m_imageValue != value)
                {
                    m_imageValue = value;
                    if (m_imageValue != null)
                        m_imageSize = value.Size;

                    if (this.InheritedStyle != null)
                    {
                        Padding padding = this.InheritedStyle.Padding;
                        int imageWidth = m_minImageWidth;
                        if (m_imageSize.Width >= imageWidth)
                            imageWidth = m_imageSize.Width;

                        if (m_imageValue != null)
                            this.DefaultCellStyle.Padding = m_imageAlignRight ? new Padding(padding.Left, padding.Top, imageWidth + 2, padding.Bottom)
                                                                             : new Padding(imageWidth + 2, padding.Top, padding.Right, padding.Bottom);
                    }
                }
            }
        }

        /// <summary>
        /// Each entry is a file name string or a Tuple of file name and transparent colour. A
        /// level's slot must exist, so CHILD_YELLOW needs seven entries.
        /// </summary>
        public List<object> ImageList
        {
            get { return m_imageList; }
            set { m_imageList = value; }
        }

        public int MinImageWidth
        {
            get { return m_minImageWidth; }
            set { m_minImageWidth = value; }
        }

        public bool CellImageTransparent
        {
            get { return m_cellBitmapTransparent; }
            set { m_cellBitmapTransparent = value; }
        }

        public bool AlignVCenter
        {
            get { return m_alignVCenter; }
            set { m_alignVCenter = value; }
        }

        public bool ImageAlignRight
        {
            get { return m_imageAlignRight; }
            set { m_imageAlignRight = value; }
        }

        /// <summary>
        /// When true, the image follows the measured text and ImageAlignRight is ignored in Paint.
        /// </summary>
        public bool ImageFollowing
        {
            get;
            set;
        }

        /// <summary>
        /// NONE and unrecognised levels clear Image; other levels pick slots 0 to 6. The bitmap is
        /// reloaded on every call and stored in Image, so the column reflects the row most recently
        /// resolved.
        /// </summary>
        public Bitmap CellImageValue(InformationType level)
        {
            object value = null;

            switch (level)
            {
                case InformationType.NONE:
                    value = null;
                    break;
                case InformationType.INFORMATION:
                    value = ImageList[0];
                    break;
                case InformationType.SUCCEED:
                    value = this.ImageList[1];
                    break;
                case InformationType.WARNING:
                    value = this.ImageList[2];
                    break;
                case InformationType.ERROR:
                    value = this.ImageList[3];
                    break;
                case InformationType.CHILD_WARNING:
                    value = this.ImageList[4];
                    break;
                case InformationType.CHILD_ERROR:
                    value = this.ImageList[5];
                    break;
                case InformationType.CHILD_YELLOW:
                    value = this.ImageList[6];
                    break;
                default:
                    value = null;
                    break;
            }

            if (value != null)
            {
                string imageName = null;
                Color transColor = Color.Empty;
                if (value is string)
                    imageName = value as string;
                else if (value is Tuple<string, Color>)
                {
                    imageName = (value as Tuple<string, Color>).Item1;
                    transColor = (value as Tuple<string, Color>).Item2;
                }

                // For transparency, the Tuple's colour is used if given; otherwise the colour of
                // pixel (1,1) is taken from the freshly loaded bitmap.
                if (imageName != null)
                {
                    Image = Sage50UIControlSupport.GetBitmapByFileName(imageName);
                    if (this.CellImageTransparent && Image != null)
                        Image.MakeTransparent(transColor == Color.Empty ? m_imageValue.GetPixel(1, 1) : transColor);
                }
            }
            else
                Image = null;

            return Image;
        }

        #region Override Methods

        /// <summary>
        /// Settings are copied by value; the bitmap and ImageList are shared by reference.
        /// </summary>
        public override object Clone()
        {
            ImageTextColumn c = base.Clone() as ImageTextColumn;
            c.m_imageValue = m_imageValue;
            c.m_imageSize = m_imageSize;
            c.m_imageList = m_imageList;
            c.m_cellBitmapTransparent = m_cellBitmapTransparent;
            c.m_minImageWidth = m_minImageWidth;
            c.m_alignVCenter = m_alignVCenter;
            c.m_imageAlignRight = m_imageAlignRight;
            return c;
        }
        #endregion
    }

    public class ImageTextCell : DataGridViewTextBoxCell
    {
        private Bitmap m_imageValue;
        private Size m_imageSize;

        public override object Clone()
        {
            // The clone points at the same bitmap as the source cell.
            ImageTextCell c = base.Clone() as ImageTextCell;

            c.m_imageValue = m_imageValue;
            c.m_imageSize = m_imageSize;
            return c;
        }

        /// <summary>
        /// Falls back to the owning ImageTextColumn's Image only when the cell has no bitmap of its
        /// own.
        /// </summary>
        public Bitmap Image
        {
            get
            {
                if (this.OwningColumn == null || this.OwningImageTextColumn == null)
                {
                    return m_imageValue;
                }
                else if (m_imageValue != null)
                {
                    return m_imageValue;
                }
                else
                {
                    return this.OwningImageTextColumn.Image;
                }
            }
            // A null value keeps the previous m_imageSize.
            set
            {
                if (m_imageValue != value)
                {
                    m_imageValue = value;
                    if (m_imageValue != null)
                        m_imageSize = value.Size;
                }
            }
        }

        /// <summary>
        /// Order matters: the bitmap is resolved first, then the padding from it, then base.Paint
        /// draws the text inside the new padding, and finally the image goes on top.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            ImageTextColumn owner = this.OwningColumn as ImageTextColumn;
            this.Image = owner.CellImageValue(this.GetStateDataValue(this.DataGridView as SimplyGridView, rowIndex, owner.StateDataPropertyName));
            cellStyle.Padding = this.UpdatePaddingFromInheritedStyle(rowIndex);

            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (this.Image != null)
            {
                GraphicsContainer container = graphics.BeginContainer();
                graphics.SetClip(cellBounds);
                Point imagePoint = cellBounds.Location;
                if (owner.ImageFollowing)
                {
                    // formattedValue must be a string here; the X position is the cell's left edge
                    // plus the left padding and the unpadded width of the text.
                    Size size = DataGridViewCell.MeasureTextSize(graphics, (string)formattedValue, cellStyle.Font, TextFormatFlags.Default);
                    imagePoint.X = cellBounds.X + cellStyle.Padding.Left + size.Width;
                }
                else if (owner.ImageAlignRight)
                {
                    //改到 right, 而且將 image 往左移..這樣image 就會在column的右邊顯示
                    imagePoint.X = cellBounds.X + cellBounds.Width - (cellStyle.Padding.Size.Width + Image.Width) / 2;
                }
                else
                {
                    // Example: horizontal padding 22 with a 16-wide image gives x = cell x + 3, so
                    // the image sits in the reserved strip.
                    imagePoint.X = cellBounds.X + (cellStyle.Padding.Size.Width - Image.Width) / 2;
                }
                // The image is either centred vertically or drawn a fixed 5 pixels below the cell
                // top.
                if (owner.AlignVCenter)
                    imagePoint.Y = cellBounds.Y + (cellBounds.Height - Image.Height) / 2;
                else
                    imagePoint.Y = cellBounds.Y + 5;

                graphics.DrawImageUnscaled((Image)Image, imagePoint);
                graphics.EndContainer(container);
            }
        }

        /// <summary>
        /// Gives NONE for an empty property name, the header row (-1) or a missing row item.
        /// Otherwise the item's type must have a public property of that name holding an
        /// InformationType.
        /// </summary>
        private InformationType GetStateDataValue(SimplyGridView simplyGridView, int rowIndex, string stateDataPropertyName)
        {
            if (string.IsNullOrEmpty(stateDataPropertyName))
                return InformationType.NONE;

            if (rowIndex == -1)
                return InformationType.NONE;

            object line = simplyGridView.GetLineByIndex(rowIndex);
            if (line == null)
                return InformationType.NONE;

            Type type = line.GetType();
            PropertyInfo property = type.GetProperty(stateDataPropertyName);
            return (InformationType)property.GetValue(line, null);
        }

        /// <summary>
        /// Only the image side changes; the other sides come from the inherited style. Example:
        /// minimum 10 with a 16-wide image gives 18, and with no image the image side is 0.
        /// </summary>
        private Padding UpdatePaddingFromInheritedStyle(int rowIndex)
        {
            int imageWidth = 0;

            Padding padding = this.GetInheritedStyle(null, rowIndex, true).Padding;

            if (m_imageValue != null)
            {
                imageWidth = this.OwningImageTextColumn.MinImageWidth;

                if (m_imageSize.Width >= imageWidth)
                    imageWidth = m_imageSize.Width;
                imageWidth += 2;
            }

            return (this.OwningColumn as ImageTextColumn).ImageAlignRight ? new Padding(padding.Left, padding.Top, imageWidth, padding.Bottom) : new Padding(imageWidth, padding.Top, padding.Right, padding.Bottom);
        }

        /// <summary>
        /// Null when the cell is not owned by an ImageTextColumn.
        /// </summary>
        private ImageTextColumn OwningImageTextColumn
        {
            get { return this.OwningColumn as ImageTextColumn; }
        }
    }

    #endregion
}
