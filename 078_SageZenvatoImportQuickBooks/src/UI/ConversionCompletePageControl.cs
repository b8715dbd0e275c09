using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// This page is displayed after all the records are converted.
    /// </summary>
    public partial class ConversionCompletePageControl : BasePageControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConversionCompletePageControl()
        {
            // The hotspot with ID "ConversionLog" opens the log file through the shell's default
            // handler.
            InitializeComponent();
        }
    }
}
