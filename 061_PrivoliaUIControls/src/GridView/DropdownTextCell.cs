/*
 * Cell template for dropdown text columns: the image is shown on every row, and its width is 21
 * pixels, or the column width if that is narrower.
 */
using System;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// Summary description for DropdownTextCell.
	/// </summary>
	public class DropdownTextCell : PopupTextCell
	{
		public DropdownTextCell()
            : base()        
		{
		}

        public override bool ShowImage(int rowIndex)
        {
            return true;
        }
        public override int GetImageWidth()
        {
            return Math.Min(21, this.OwningColumn.Width);
        }


	}
}
