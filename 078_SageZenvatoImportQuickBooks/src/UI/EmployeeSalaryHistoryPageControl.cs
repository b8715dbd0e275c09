/*
 * Wraps the designer-built salary history page and exposes its three answer radio buttons; they
 * share one parent, so checking one clears the others.
 */
using System.Windows.Forms;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
	public partial class EmployeeSalaryHistoryPageControl : BasePageControl
	{
		public EmployeeSalaryHistoryPageControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region public property
		/// <summary>
		/// The "Yes" answer, checked by default.
		/// </summary>
		public RadioButton EmployeeSalaryHistory1
		{
			get { return this.rdoEmpSalaryHistory1; }
		}

		public RadioButton EmployeeSalaryHistory2
		{
			get { return this.rdoEmpSalaryHistory2; }
		}

		/// <summary>
		/// The "No" answer.
		/// </summary>
		public RadioButton EmployeeSalaryHistory3
		{
			get { return this.rdoEmpSalaryHistory3; }
		}
		#endregion 
	}
}
