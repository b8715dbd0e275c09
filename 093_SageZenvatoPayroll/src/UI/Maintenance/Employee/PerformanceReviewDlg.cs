using System.Windows.Forms;
using Sage.Zenvato.Payroll.BusinessLogic.Maintenance;

namespace Sage.Zenvato.Payroll.UI.Maintenance.Employee
{
	/// <summary>
	/// The employee's performance reviews (EmployeeMaintenancePerfReviewModel): the next review
	/// date and the grid of the reviews given.
	/// </summary>
	internal class PerformanceReviewDlg : Form
	{
		public PerformanceReviewDlg(EmployeeMaintenanceController controller)
		{
			EmployeeMaintenancePerfReviewModel model = controller.GetPerformanceReviewDataSource();
			Name = "PerformanceReviewDlg";
			Text = model.Employee.EmployeeName;
			var nextReview = new DateTimePicker { Dock = DockStyle.Top, Name = "m_datePickerNextReview", Value = model.NextReviewDate, Enabled = false };
			var grid = new DataGridView { Dock = DockStyle.Fill, Name = "m_gridReviews", ReadOnly = true, DataSource = model.GridDataSource };
			var close = new Button { Dock = DockStyle.Bottom, Name = "m_buttonClose", Text = "Close", DialogResult = DialogResult.OK };
			Controls.Add(grid);
			Controls.Add(nextReview);
			Controls.Add(close);
			AcceptButton = close;
		}
	}
}
