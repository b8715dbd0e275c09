using System.Windows.Forms;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
	public partial class CostingMethodPageControl : BasePageControl
	{
		public CostingMethodPageControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region public property
		/// <summary>
		/// get the radio button for FIFO costing
		/// </summary>
		public RadioButton FIFORadioButton
		{
			// The page states the method cannot change once inventory items are converted.
			get { return this.rdoFIFO; }
		}

		/// <summary>
		/// get the radio button for LIFO costing
		/// </summary>
		public RadioButton LIFORadioButton
		{
			// Average, the designer default, has no accessor, so it is chosen only when neither
			// FIFO nor LIFO is checked.
			get { return this.rdoLIFO; }
		}
		#endregion 
	}
}
