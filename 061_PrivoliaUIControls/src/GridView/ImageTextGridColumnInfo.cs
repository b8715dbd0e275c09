/*
 * Describes a text column that also shows one or more images, adding image and alignment settings
 * to the text column settings it inherits.
 */
using System.Collections.Generic;

namespace Privolia.UI.Controls.GridView
{    
    /// <summary>
    /// Column attributes for a column that renders text and one or more images
    /// </summary>
    public class ImageTextGridColumnInfo : TextGridColumnInfo
    {
        /// <summary>
        /// Constructor.  Sets the appropriate column type 
        /// </summary>
        public ImageTextGridColumnInfo()
        {
            // Runs after the base constructor and overwrites any column type it set.
            GridColumnType = ColumnType.ImageTextGridColumn;
        }
        /// <summary>
        /// ImageList
        /// </summary>
        public List<object> ImageList 
        { 
            get 
            {
                return m_imageList; 
            }
            set 
            {
                m_imageList = value; 
            } 
        }
        /// <summary>
        /// Null until a caller assigns a list of images, typed as plain objects.
        /// </summary>
        private List<object> m_imageList = null;
        /// <summary>
        /// CellImageTransparent
        /// </summary>
        public bool CellImageTransparent
        {
            get
            {
                return m_cellImageTransparent;
            }
            set
            {
                m_cellImageTransparent = value;
            }
        }
        private bool m_cellImageTransparent = false;
        /// <summary>
        /// MinImageWidth
        /// </summary>
        public int MinImageWidth
        {
            get
            {
                return m_minImageWidth;
            }
            set
            {
                m_minImageWidth = value;
            }
        }
        /// <summary>
        /// Starts at 16, the same default as the image link column.
        /// </summary>
        private int m_minImageWidth = 16;
        /// <summary>
        /// AlignVCenter
        /// </summary>
        public bool AlignVCenter
        {
            get
            {
                return m_alignVCenter;
            }
            set
            {
                m_alignVCenter = value;
            }
        }
        /// <summary>
        /// Vertical centring is on by default.
        /// </summary>
        private bool m_alignVCenter = true;
        /// <summary>
        /// ImageAlignRight
        /// </summary>
        public bool ImageAlignRight
        {
            get
            {
                return m_imageAlignRight;
            }
            set
            {
                m_imageAlignRight = value;
            }
        }
        /// <summary>
        /// Right alignment is off by default, as is ImageFollowing, which as an auto-property
        /// starts false.
        /// </summary>
        private bool m_imageAlignRight = false;
        /// <summary>
        /// ImageFollowing
        /// </summary>
        public bool ImageFollowing { get; set; }
    }
}
