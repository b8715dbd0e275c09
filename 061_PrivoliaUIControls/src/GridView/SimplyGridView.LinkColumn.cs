/*
 * Supplies a link column for the grid with white link colours for selected cells. It holds a
 * status string for other code to read. Pasted text is never accepted into it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This kind of column is used for a link (male to...).
    /// </summary>
    public class LinkColumn : DataGridViewLinkColumn, ISimplyPastableGridColumn, IStatusString
    {
        public LinkColumn() 
            : base()
        {
            // Both selection colours start as white so links stay readable on the selection
            // background.
            m_selectionLinkColor = Color.White;
            m_selectionActiveLinkColor = Color.White;
        }

        public Color SelectionLinkColor
        {
            set
            {
                m_selectionLinkColor = value;
            }
            get
            {
                return m_selectionLinkColor;
            }
        }

        public Color SelectionActiveLinkColor
        {
            set
            {
                m_selectionActiveLinkColor = value;
            }
            get
            {
                return m_selectionActiveLinkColor;
            }
        }

        private Color m_selectionLinkColor;
        private Color m_selectionActiveLinkColor;

        #region ISimplyPastableGridColumn Members

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public string StatusString
        {
            set
            {
                m_statusString = value;
            }
            get
            {
                return m_statusString;
            }
        }

        /// <summary>
        /// Every paste is rejected: the value is null and the result is false.
        /// </summary>
        public bool ConvertPasteString(string pastedText, out object outValue)
        {
            outValue = null;
            return false;
        }
        #endregion

        private string m_statusString;
    }
}
