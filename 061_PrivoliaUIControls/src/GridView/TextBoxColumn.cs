using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Column to box text input like in Text Edit Box
    /// </summary>
    public class TextBoxColumn : TextColumn
    {
        #region Properties

        /// <summary>
        /// The padding is applied on each side. The box width is the cell width minus twice this
        /// value, minus 1.
        /// </summary>
        private int m_widthPadding = 1;
        /// <summary>
        /// Pixels for whole padding of text box on x-axis
        /// </summary>
        public int TextBoxPaddingOnX
        {
            get
            {
                return m_widthPadding;
            }
            set
            {
                m_widthPadding = value;
            }
        }

        private int m_heightPadding = 1;
        /// <summary>
        /// Pixels for whole padding of text box on y-axis
        /// </summary>
        public int TextBoxPaddingOnY
        {
            get
            {
                return m_heightPadding;
            }
            set
            {
                m_heightPadding = value;
            }
        }
        #endregion
        #region Constructors

        public TextBoxColumn()
        {
            // Every cell created in this column is a TextBoxCell, which paints the text inside a
            // text-box frame.
            this.CellTemplate = new TextBoxCell();
        }
        #endregion
    }
}
