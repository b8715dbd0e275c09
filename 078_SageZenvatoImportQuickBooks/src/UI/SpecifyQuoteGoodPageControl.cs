/*
 * Page asking how many days after the quote date quotes stay valid, taking the answer in a numeric
 * box limited to three characters.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    [DesignTimeVisible(false)]
    public partial class SpecifyQuoteGoodPageControl : BasePageControl
    {
        #region Public Constructors

        public SpecifyQuoteGoodPageControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Hands out the box itself, so callers read its text.
        /// </summary>
        public ZenvatoTextBox QuoteDaysTextBox
        {
            get
            {
                return m_textQuoteDays;
            }
        }

        #endregion
    }
}
