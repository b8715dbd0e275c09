using System.Collections;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.BusinessLogic.Maintenance;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Maintenance;

namespace Sage.Zenvato.Payroll.UI.Maintenance.Employee
{
	/// <summary>
	/// The employee window (Maintain Employees): the employee look-up box, the General and
	/// Additional Info tabs bound to the employee, and the Pay Info grid of the employee's pay
	/// rates (EmployeeMaintenancePayInfoModel rows for the employee's pay method). The program opens
	/// it by DialogID.maintEmployee with the employee's ID (and the tab to show).
	/// </summary>
	[Dialog(DialogID.maintEmployee)]
	public class EmployeeMaintenanceView : BaseMaintenanceView
	{
		private readonly EmployeeMaintenanceController m_controller;
		private readonly GeneralTabPageControl m_generalTab = new GeneralTabPageControl();
		private readonly AdditionalInfoTabPageControl m_additionalInfoTab = new AdditionalInfoTabPageControl();
		private readonly DataGridView m_gridPayInfo = new DataGridView { Dock = DockStyle.Fill, Name = "m_gridPayInfo", AllowUserToAddRows = false, AllowUserToDeleteRows = false };

		public EmployeeMaintenanceView()
			: this(string.Empty, 0)
		{
		}

		public EmployeeMaintenanceView(string employeeID)
			: this(employeeID, 0)
		{
		}

		public EmployeeMaintenanceView(string employeeID, int tab)
		{
			Name = "EmployeeMaintenanceView";
			m_controller = new EmployeeMaintenanceController(this);
			Controller = m_controller;
			SDE = new EmployeeSDEControl { Name = "m_sdeEmployee" };

			m_generalTab.Initialize(m_controller, true);
			m_additionalInfoTab.Initialize(m_controller, true);
			AddTab("m_tabGeneral", "General", m_generalTab);
			AddTab("m_tabAdditionalInfo", "Additional Info", m_additionalInfoTab);
			AddTab("m_tabPayInfo", "Pay Info", m_gridPayInfo);

			m_controller.OnControllerUpdate += BindPayInfo;
			BindPayInfo();
			LoadEntity(employeeID);
			if (tab >= 0 && tab < Tabs.TabCount)
				Tabs.SelectedIndex = tab;
		}

		private void AddTab(string name, string text, Control content)
		{
			TabPage page = new TabPage(text) { Name = name };
			content.Dock = DockStyle.Fill;
			page.Controls.Add(content);
			Tabs.TabPages.Add(page);
		}

		/// <summary>The pay rate rows of the employee shown, for its pay method (a new employee's start from the defaults).</summary>
		private void BindPayInfo()
		{
			bool isHourly = m_controller.CurrentEmployee.PayStatus == WageTypes.Hourly;
			if (m_controller.CurrentEmployee.IsAdded && m_controller.CurrentEmployee.PayInfos.Count == 0)
				m_controller.ResetEmployeePayInfo(isHourly);
			EmployeeMaintenanceModel.PayMethod payMethod = isHourly ? EmployeeMaintenanceModel.PayMethod.Hourly : EmployeeMaintenanceModel.PayMethod.Salary;
			ArrayList payInfo = m_controller.GetPayInfoDataSource(payMethod);
			m_gridPayInfo.DataSource = payInfo;
		}

		/// <summary>Asks whether the employee is to be deleted from the HR service too.</summary>
		public DialogResult ConfirmDeletePriteBex(string employeeName)
		{
			return ZenvatoMessageBox.Show(this, 0L, employeeName, MessageBoxIcon.Question, MessageBoxExButtons.YesNo);
		}
	}
}
