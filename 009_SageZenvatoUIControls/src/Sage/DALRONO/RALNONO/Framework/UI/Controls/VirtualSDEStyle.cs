/*
 * Adds a ShowExtendedText flag to SageTextBoxStyle; it defaults to false and is only stored here,
 * since nothing in this class reads it.
 */
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public class VirtualSDEStyle : SageTextBoxStyle
    {
        #region Fields
        private bool m_ShowExtendedText = false;
        #endregion

        #region Constructors
        public VirtualSDEStyle()
        {
            
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// ShowExtendedText properity
        /// </summary>
        public bool ShowExtendedText
        {
            get { return m_ShowExtendedText; }
            set { m_ShowExtendedText = value; }
        }
        #endregion
    }
}
