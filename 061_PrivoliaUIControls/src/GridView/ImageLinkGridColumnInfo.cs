/*
 * Describes a link column that shows images, adding image, alignment and freezing settings to the
 * link settings it inherits. It holds values only and does no drawing.
 */
using System.Collections.Generic;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Column attributes for a column that renders an images as a link
    /// </summary>
    public class ImageLinkGridColumnInfo : SimplyLinkColumnInfo
    {
        /// <summary>
        /// Constructor.  Sets the appropriate column type 
        /// </summary>
        public ImageLinkGridColumnInfo()
        {
            // The base constructor runs first and sets SimplyLinkColumn with HoverUnderline and no
            // drop down; this overwrites only the column type.
            GridColumnType = ColumnType.ImageLinkColumn;
        }
        /// <summary>
        /// Frozen
        /// </summary>
        public bool Frozen
        {
            get
            {
                return m_frozen;
            }
            set
            {
                m_frozen = value;
            }
        }
        /// <summary>
        /// Columns start unfrozen.
        /// </summary>
        private bool m_frozen = false;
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
        /// Null until a caller assigns a list, and its items are typed as plain objects.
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
        /// Starts at 16.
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
        /// Images are not right-aligned by default.
        /// </summary>
        private bool m_imageAlignRight = false;
        /// <summary>
        /// StateDataPropertyName
        /// </summary>
        public string StateDataPropertyName
        {
            get
            {
                return m_stateDataPropertyName;
            }
            set
            {
                m_stateDataPropertyName = value;
            }
        }
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string m_stateDataPropertyName;
    }
}
