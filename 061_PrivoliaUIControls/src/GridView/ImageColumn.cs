using System;
using System.Windows.Forms;
using System.Drawing;

namespace Privolia.UI.Controls.GridView
{
    // Image Column displays an image for each row
    public class ImageColumn : TextColumn
    {
        // Cell Image File Name
        private string m_cellImageFileName;
        // Cell Image File Name Alt
        private string m_cellImageFileNameAlt;
        // Use transparent for the image or not
        private bool m_cellBitmapTransparent;
        // Cell image value
        private Bitmap m_cellImageValue;
        // Show the image or not depending on the situation
        private bool m_showImage = true;


        public ImageColumn()
            :base()
        {
            // Every cell in this column is created as an ImageCell.
            this.CellTemplate = new ImageCell();
        }

        public String CellImageFileName
        {
            get { return m_cellImageFileName; }
            set { m_cellImageFileName = value; }
        }

        public String CellImageFileNameAlt
        {
            get { return m_cellImageFileNameAlt; }
            set { m_cellImageFileNameAlt = value; }
        }

        public bool CellImageTransparent
        {
            get { return m_cellBitmapTransparent; }
            set { m_cellBitmapTransparent = value; }
        }

        // Show the image or not.
        // This can be used when the grid view desires hiding images.
        public bool ShowImage
        {
            get { return m_showImage; }
            set { m_showImage = value; }
        }

        // image column should skip onFocus
        public override bool SkipOnFocus
        {
            get { return true; }
        }


        // This method returns the cell bitmap from the cell image file name
        // when the underlying data row exists.
        internal virtual Bitmap CellImageValue(Int32 rowIndex)
        {
            // A null row means there is no data behind that position, so the row shows no image.
            object rowData = this.GetLineByPosition(rowIndex);
            if (rowData == null)
                return null;

            if (CellImageFileName == null)
                return null;
            // get the image
            m_cellImageValue = Sage50UIControlSupport.GetBitmapByFileName(CellImageFileName);
            if (this.CellImageTransparent)
                m_cellImageValue.MakeTransparent(m_cellImageValue.GetPixel(1, 1));

            return m_cellImageValue;
        }

        // Grid value 
        internal virtual bool GetValue(Int32 rowIndex)
        {
            // Index -1 is the header row, which has no data.
            if (rowIndex == -1)
                return false;

            object rowData = this.GetLineByPosition(rowIndex);
            if (rowData == null)
                return false;

            // The bound value has to be a bool; a null or any other type throws here.
            return (bool)this.GetValue(rowData);
        }

        // status string, empty when there is no underlying data row
        internal virtual string GetStatusString(Int32 rowIndex)
        {
            if (rowIndex == -1)
                return String.Empty;

            object rowData = this.GetLineByPosition(rowIndex);
            if (rowData == null)
                return String.Empty;
            else
                return StatusString;
        }

        // create the bitmap from the file name, transparent if required
        protected Bitmap CreateBitmapByName(string filename)
        {
            m_cellImageValue = Sage50UIControlSupport.GetBitmapByFileName(filename);
            if (this.CellImageTransparent)
                m_cellImageValue.MakeTransparent(m_cellImageValue.GetPixel(1, 1));

            return m_cellImageValue;
        }
    }
}
