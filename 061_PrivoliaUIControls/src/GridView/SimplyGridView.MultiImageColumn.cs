/*
 * Shows one of several images per row based on an integer property of the row item. The same
 * integer is looked up in ImageFiles for the bitmap and in StatusStrings for the tooltip text. A
 * value of zero means the image is not shown.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This Image colmnn can show multiple images accoding to the value
    /// </summary>
    public class MultiImageColumn : ImageColumn
    {
        public Dictionary<int, string> ImageFiles
        {
            get { return m_imageFiles; }
            set { m_imageFiles = value; }
        }
        private Dictionary<int, string> m_imageFiles = new Dictionary<int, string>();

        public Dictionary<int, string> StatusStrings
        {
            get { return m_statusStrings; }
            set { m_statusStrings = value; }
        }
        private Dictionary<int, string> m_statusStrings = new Dictionary<int, string>();

        /// <summary>
        /// Example: if the row value is 2 and ImageFiles has key 2, that file is loaded; a missing
        /// key or an empty name gives no image.
        /// </summary>
        internal override Bitmap CellImageValue(int rowIndex)
        {
            string imageName = this.GetValueByRowIndex(rowIndex, m_imageFiles);
            if (imageName == null || imageName == string.Empty)
                return null;

            return this.CreateBitmapByName(imageName);
        }

        /// <summary>
        /// The image shows for any nonzero row value.
        /// </summary>
        internal override bool GetValue(int rowIndex)
        {
            return this.GetDataByRowIndex(rowIndex) != 0;
        }

        internal override string GetStatusString(int rowIndex)
        {
            return this.GetValueByRowIndex(rowIndex, m_statusStrings);
        }

        /// <summary>
        /// Returns 0 for the header row (-1) or a missing row item. Otherwise the value must be a
        /// boxed int, or the cast throws.
        /// </summary>
        private int GetDataByRowIndex(int rowIndex)
        {
            if (rowIndex == -1)
                return 0;

            object line = this.GetLineByPosition(rowIndex);
            if (line == null)
                return 0;

            return (int)this.GetValue(line);
        }

        /// <summary>
        /// A key that is missing gives an empty string, never null.
        /// </summary>
        private string GetValueByRowIndex(int rowIndex, Dictionary<int, string> strings)
        {
            string value;
            if (strings.TryGetValue(this.GetDataByRowIndex(rowIndex), out value))
                return value;
            return string.Empty;
        }
    }
}
