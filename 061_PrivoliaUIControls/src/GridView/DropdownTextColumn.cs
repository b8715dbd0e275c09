/*
 * Text column that behaves like a dropdown: both constructors install a DropdownTextCell template
 * and a left-side arrow image in three variants, and Popup shows the column's context menu.
 */
using System.Windows.Forms;
using System.Drawing;


namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// Summary description for DropdownTextColumn.
	/// </summary>
	public class DropdownTextColumn : PopupTextColumn
	{
        public DropdownTextColumn()
            : base()
		{
            this.Initialize(); 
		}

        public DropdownTextColumn(string labelTextFile, string labelTextID)
            : base(labelTextFile, labelTextID)
        {
            this.Initialize();
		}

        public override bool Popup()
        {
            this.ContextMenuStrip.Show();
            return true;
        }

        private void Initialize()
        {
            ShowImageLeft = true;           // show image to the left side of the cell
            this.CellTemplate = new DropdownTextCell(); 
            // Each bitmap's magenta pixels are made transparent after loading, so the arrow is
            // drawn over the cell background; the three bitmaps feed the normal, selected and
            // hover states.
            Bitmap activeImage = Sage50UIControlSupport.GetBitmapByFileName("HWListArrow.bmp");     // grey
            activeImage.MakeTransparent(Color.Magenta);
            ImageValue = activeImage;
            Bitmap selectedImage = Sage50UIControlSupport.GetBitmapByFileName("HWListArrowSel.bmp"); // white

            selectedImage.MakeTransparent(Color.Magenta);
            SelectedImageValue = selectedImage;
            Bitmap hoverImage = Sage50UIControlSupport.GetBitmapByFileName("HWListArrowOv.bmp");    // blue
            hoverImage.MakeTransparent(Color.Magenta);
            HoveredImageValue = hoverImage;
        }
    }
}
