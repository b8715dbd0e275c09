/*
 * Text-box column whose cells are DataGridViewTextAndImageCell and which holds a default image for
 * cells that have none of their own. Setting the image also resets the column's default left
 * padding to fit the image, taking the other three sides from the inherited style.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    public class DataGridViewTextAndImageColumn : DataGridViewTextBoxColumn
    {
        private Image imageValue;
        private Size imageSize;
        public DataGridViewTextAndImageColumn()
            : base()
        {
            // New rows take their cells from this template, so they can draw images.
            this.CellTemplate = new DataGridViewTextAndImageCell();
        }

        public override object Clone()
        {
            DataGridViewTextAndImageColumn c = base.Clone() as DataGridViewTextAndImageColumn;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }

        public Image Image
        {
            get { return imageValue; }
            set
            {
                if (this.Image != value)
                {
                    this.imageValue = value;
                    this.imageSize = value != null ? value.Size : Size.Empty;
                    // When InheritedStyle is null the padding is left unchanged.
                    if (this.InheritedStyle != null)
                    {
                        Padding inheritedPadding = this.InheritedStyle.Padding;
                        // Example: a 16-pixel-wide image gives a left padding of 16+2 = 18.
                        this.DefaultCellStyle.Padding = new Padding(
                            imageSize.Width + 2, inheritedPadding.Top,
                            inheritedPadding.Right, inheritedPadding.Bottom);
                    }
                }
            }
        }

        private DataGridViewTextAndImageCell TextAndImageCellTemplate
        {
            get { return this.CellTemplate as DataGridViewTextAndImageCell; }
        }

        /// <summary>
        /// Exposes the cached size to code in the same assembly.
        /// </summary>
        internal Size ImageSize
        {
            get { return imageSize; }
        }
    }
}
