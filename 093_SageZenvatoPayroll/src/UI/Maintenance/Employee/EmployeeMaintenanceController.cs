/*
 * Gives the employee maintenance form its actions. It builds and runs the employee reports and
 * passes grid, data-source and reset requests through to the employee model and the current
 * employee entity. It also handles the stored photo attachment and drives the add, unlink and
 * delete sync with PriteBex. The base class owns the model (m_Model) and the entity id that the
 * report filters and entity helpers read. The view passed to the constructor is kept so the
 * PriteBex delete check can ask the user to confirm.
 */
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Maintenance;
using Sage.Zenvato.BusinessLogic.Reports;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Payroll.BusinessLogic.Maintenance;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Maintenance;
using System.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Sage.Zenvato.PriteBex.Sync;
using Sage.Zenvato.PriteBex.UI;

namespace Sage.Zenvato.Payroll.UI.Maintenance.Employee {
	/// <summary>
	/// Works with the model made by CreateModel. Model and CurrentEmployee cast m_Model and its
	/// entity with "as", so they give null if another model or entity type is in place.
	/// </summary>
	public class EmployeeMaintenanceController : BaseController {
		private const string HIRED_BEFORE_2020_ONE_TIME_MESSAGE_KEY = "HiredBefore2020";
		/// <summary>
		/// Kept as the interface type but cast to EmployeeMaintenanceView in CanDeleteFromPriteBex,
		/// so that method needs the form passed in to be an EmployeeMaintenanceView or the cast
		/// throws.
		/// </summary>
		private IMaintenanceView m_View;
		public EmployeeMaintenanceController( BaseMaintenanceView forForm ) : base ( forForm ) {
			m_View = forForm;
		}
		protected override IBaseMaintenanceModel CreateModel() {
			return new EmployeeMaintenanceModel();
		}

		/// <summary>
		/// Builds the report menu from the enabled features. The Payroll check is repeated so the
		/// entries keep this fixed order. With only Payroll enabled the list has six entries:
		/// Current Earnings, the three payroll registers and journal, Sales Rep Reports, then
		/// Vacation and Sick Time. Sales Rep Reports is added whatever features are on, so the list
		/// is never empty.
		/// </summary>
		public override ArrayList BuildReportList() {
			ArrayList reportList = new ArrayList();

			if (FlavorManager.FeatureEnabled("Payroll"))
				reportList.Add(new ReportData(ReportID.CurrentEarnings, "Current Earnings Report"));
			if (FlavorManager.FeatureEnabled("Raise History"))
				reportList.Add(new ReportData(ReportID.EmployeeCompensation, "Employee Compensation Report"));
			if (FlavorManager.FeatureEnabled("Payroll"))
			{
				reportList.Add(new ReportData(ReportID.PayrollCheckRegister, "Payroll Check Register"));
				reportList.Add(new ReportData(ReportID.PayrollJournal, "Payroll Journal"));
				reportList.Add(new ReportData(ReportID.PayrollRegister, "Payroll Register"));
			}
			if (FlavorManager.FeatureEnabled("Time Billing"))
			{
				reportList.Add(new ReportData(ReportID.PayrollTimesheet, "Payroll Time Sheet"));
				reportList.Add(new ReportData(ReportID.ReimbursableEmployeeExpense, "Reimbursable Employee Expense"));
			}
			reportList.Add(new ReportData(ReportID.SalesRepReports, "Sales Rep Reports"));
			if (FlavorManager.FeatureEnabled("Payroll"))
				reportList.Add(new ReportData(ReportID.VacationSickTimeReport, "Vacation and Sick Time Report"));

			return reportList;
		}

		/// <summary>
		/// Makes a fresh report and sends it to the matching Run method, each of which applies its
		/// own filter and date options before printing to screen. A report id with no case here is
		/// set up but never printed.
		/// </summary>
		public override void RunReport(ReportID reportId) {
			StandardReport report = new StandardReport(reportId);

			report.Settings.Origination = ReportOrigination.ToScreen;

			switch (reportId) {
				case ReportID.CurrentEarnings:
					RunCurrentEarningsReport(report);
					break;
				case ReportID.VacationSickTimeReport:
					RunVacationSickTimeReport(report);
					break;
				case ReportID.EmployeeCompensation:
					RunEmployeeCompensationReport(report);
					break;
				case ReportID.PayrollCheckRegister:
					RunPayrollCheckRegisterReport(report);
					break;
				case ReportID.PayrollJournal:
					RunPayrollJournalReport(report);
					break;
				case ReportID.PayrollRegister:
					RunPayrollRegisterReport(report);
					break;
				case ReportID.PayrollTimesheet:
					RunPayrollTimeSheetReport(report);
					break;
				case ReportID.ReimbursableEmployeeExpense:
					RunReimbursableEmployeeExpenseReport(report);
					break;
				case ReportID.SalesRepReports:
					RunSalesRepReport(report);
					break;
			}
		}

		/// <summary>
		/// Single-day reports (this one, vacation/sick, check register and payroll register) use a
		/// from/to range on the company working date, paired with a greater-than-or-equal
		/// pay-period option.
		/// </summary>
		private void RunCurrentEarningsReport(StandardReport report) {
			// An empty entity id, as on a new unsaved record, leaves the report unfiltered so it
			// covers every employee.
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(ReportFilterField.FILTER_EmployeeId_FromNumber, FilterOperators.EQUAL_TO, base.EntityId);
			DateTime workingDate = Company.WorkingDate;
			FromToDateData ftd = new FromToDateData( workingDate, workingDate );
			report.Settings.SetOption(ReportOptionKind.PayPeriodoption, FilterOperators.GREATER_THAN_OR_EQUAL_TO);
			report.Settings.SetOption(ReportOptionKind.DateRange, ftd);		
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}

		private void RunVacationSickTimeReport(StandardReport report) {
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(ReportFilterField.FILTER_EmployeeId_FromNumber, FilterOperators.EQUAL_TO, base.EntityId);
			DateTime workingDate = Company.WorkingDate;
			FromToDateData ftd = new FromToDateData(workingDate, workingDate);
			report.Settings.SetOption(ReportOptionKind.PayPeriodoption, FilterOperators.GREATER_THAN_OR_EQUAL_TO);
			report.Settings.SetOption(ReportOptionKind.DateRange, ftd);
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}

		/// <summary>
		/// Filters on the record id field rather than the employee id field and sets no date
		/// options, so the report's own default range applies.
		/// </summary>
		protected void RunEmployeeCompensationReport(StandardReport report) {
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(ReportFilterField.FILTER_RecordId_FromNumber, FilterOperators.EQUAL_TO, base.EntityId);
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}

		protected void RunPayrollCheckRegisterReport(StandardReport report) {
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(ReportFilterField.FILTER_EmployeeId_FromNumber, FilterOperators.EQUAL_TO, base.EntityId);
			DateTime workingDate = Company.WorkingDate;
			FromToDateData ftd = new FromToDateData(workingDate, workingDate);
			report.Settings.SetOption(ReportOptionKind.PayPeriodoption, FilterOperators.GREATER_THAN_OR_EQUAL_TO);
			report.Settings.SetOption(ReportOptionKind.DateRange, ftd);
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}

		protected void RunPayrollJournalReport(StandardReport report) {
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(ReportFilterField.FILTER_EmployeeId_FromNumber, FilterOperators.EQUAL_TO, base.EntityId);
			// Journal, reimbursable expense and sales rep reports look back three months from the
			// working date. AddMonths clamps the day to the target month's length, so a month-end
			// working date still gives a valid start day.
			DateTime Someday = Company.WorkingDate.AddMonths(-3);
			report.Settings.SetOption(ReportOptionKind.PayPeriodoption, FilterOperators.RANGE);
            FromToDateData ftd = new FromToDateData(Someday, Company.WorkingDate);
			report.Settings.SetOption(ReportOptionKind.DateRange, ftd);
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}

		protected void RunPayrollRegisterReport(StandardReport report) {
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(ReportFilterField.FILTER_EmployeeId_FromNumber, FilterOperators.EQUAL_TO, base.EntityId);
			DateTime workingDate = Company.WorkingDate;
			FromToDateData ftd = new FromToDateData(workingDate, workingDate);
			report.Settings.SetOption(ReportOptionKind.PayPeriodoption, FilterOperators.GREATER_THAN_OR_EQUAL_TO);
			report.Settings.SetOption(ReportOptionKind.DateRange, ftd);
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}

		protected void RunPayrollTimeSheetReport(StandardReport report) {
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(9, FilterOperators.EQUAL_TO, base.EntityId);
			DateTime workingDate = Company.WorkingDate;
			FromToDateData ftd = new FromToDateData(workingDate, workingDate);
			// Unlike the other single-day reports, this one pairs the working-date range with a
			// less-than-or-equal pay-period option.
			report.Settings.SetOption(ReportOptionKind.PayPeriodoption, FilterOperators.LESS_THAN_OR_EQUAL_TO);
			report.Settings.SetOption(ReportOptionKind.DateRange, ftd);
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}

		protected void RunReimbursableEmployeeExpenseReport(StandardReport report) {
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(9, FilterOperators.EQUAL_TO, base.EntityId);
			DateTime Someday = Company.WorkingDate.AddMonths(-3);
			report.Settings.SetOption(ReportOptionKind.PayPeriodoption, FilterOperators.RANGE);
			report.Settings.SetOption(ReportOptionKind.DateRange, new FromToDateData(Someday, Company.WorkingDate));
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}

		protected void RunSalesRepReport(StandardReport report) {
			// Filters on the sales rep field, so the entity id is matched as a sales rep id.
			if (base.EntityId != string.Empty)
				report.Settings.SetFilter(ReportFilterField.FILTER_SalesRep_FromNumber, FilterOperators.EQUAL_TO, base.EntityId);
			DateTime Someday = Company.WorkingDate.AddMonths(-3);
			report.Settings.SetOption(ReportOptionKind.PayPeriodoption, FilterOperators.RANGE);
			report.Settings.SetOption(ReportOptionKind.DateRange, new FromToDateData(Someday, Company.WorkingDate));
			report.Print(ReportOutputDestination.Screen, ReportOrigination.ToScreen);
		}


		/// <summary>
		/// The event is raised only through MySaveError, and only when something has subscribed.
		/// </summary>
		public event EventHandler SaveError;
		protected virtual void MySaveError(EventArgs e) {
			if (SaveError != null) {
				SaveError(this, e);
			}
		}
		/// <summary>
		/// Same pattern as SaveError: with no subscribers, raising the event does nothing.
		/// </summary>
		public event EventHandler DeleteError;
		protected virtual void MyDeleteError(EventArgs e) {
			if (DeleteError != null) {
				DeleteError(this, e);
			}
		}

		/// <summary>
		/// Asks the model whether a stored record exists for the id of the entity now being edited.
		/// </summary>
		public override bool DoesEntityExist() {
			return m_Model.EntityExists(m_Model.MaintenanceEntity.ID);
		}
		public string GetPreNoteSentMessage() {
			return CurrentEmployee.GetPreNoteSentMessage();
		}
		public string BuildDirectDepositStatusNote(int index) {
			return CurrentEmployee.BuildStatusNote(index);
		}
		/// <summary>
		/// Raises the model-changed notice only when the employee reports that the reset changed
		/// something, so a no-op reset does not refresh the view.
		/// </summary>
		public void ResetDirectDepositAccount(int index) {
			if (CurrentEmployee.ResetDirectDepositAccount(index))
				FireModelChanged();
		}
		/// <summary>
		/// Returns the employee's own result for the move. The meaning of direction is left to the
		/// employee entity.
		/// </summary>
		public bool MoveDirectDepositRow(int index, int direction) {
			return CurrentEmployee.MoveDirectDepositAccount(index, direction);
		}
		/// <summary>
		/// The external beginning-balances screen is keyed by the employee's record number.
		/// </summary>
		public void LaunchBeginningBalances(IntPtr handle) {
			CEmployeeMaintenanceDataInterface.LaunchEmployeeBeginningBalances(handle, this.CurrentEmployee.RecordNumber);
			// A newly added employee has no stored record to reload, so only an existing one is
			// loaded again by Guid after the external screen closes.
			if (!this.CurrentEmployee.IsAdded) {
				// reload the employee entity because it may have been modified in the launch
				m_Model.MaintenanceEntity.Load(this.CurrentEmployee.Guid);
			}
		}

		public void LaunchRaiseHistory(IntPtr handle) {
			CEmployeeMaintenanceDataInterface.LaunchEmployeeRaiseHistory(handle, this.CurrentEmployee.RecordNumber);
		}
		/// <summary>
		/// The dialog gets this controller so it can pull its data through
		/// GetPerformanceReviewDataSource.
		/// </summary>
		public void LaunchPerformanceReview(Control owner) {
			PerformanceReviewDlg dlg = new PerformanceReviewDlg(this);
			dlg.ShowDialog(owner);
		}

		public void ResetEmployeePayInfo(bool IsHourly) {
			CurrentEmployee.ResetPayInfo(IsHourly);
		}
		public void ResetEmployeePayInfoAccount(int rateNumber, bool IsHourly) {
			CurrentEmployee.ResetPayInfoAccount(rateNumber, IsHourly);
		}
		public void ResetEmployeeRow(object EmployeeDataSource, int index) {
			Model.ResetEmployeePRFields(EmployeeDataSource, index);
		}
		public void ResetEmployerRow(object EmployerDataSource, int index) {
			Model.ResetEmployerPRFields(EmployerDataSource, index);
		}
		/// <summary>
		/// Replaces the employee photo. A new photo Guid is given first, the attachment model is
		/// opened for that Guid, and any first existing attachment is removed. Then the new file is
		/// described, zipped into the bundle, and the bundle and its attachments are saved in that
		/// order.
		/// </summary>
		public void SavePhotoAttachment(string path) {
			Attachment addattachment = new Attachment();
			uint uiFileSize;
			FileInfo fullFilePath = new FileInfo(path);

			this.CurrentEmployee.PhotoGuid = System.Guid.NewGuid();

			// add the file to the temp file path associated to this attachment bundle
			AddAttachmentModel Model = new AddAttachmentModel(DataTypes.AttachmentItemType.EmployeePhoto, this.CurrentEmployee.PhotoGuid);

			// remove the old image from the bundle before we add the new image
			if (Model.CurrentBundle.Attachments.Count > 0) {
				Model.CurrentBundle.RemoveAttachment(Model.CurrentBundle.Attachments[0]);
			}

			// Size is stored in kilobytes rounded up: a 1500-byte file gives 1500/1024 ≈ 1.46,
			// stored as 2, and an empty file gives 0.
			uiFileSize = Convert.ToUInt32(System.Math.Ceiling((double)fullFilePath.Length / (double)1024));
			addattachment.Guid = Guid.NewGuid();
			addattachment.FileName = fullFilePath.Name;
			addattachment.OriginalSize = uiFileSize;
			addattachment.LastModified = fullFilePath.LastWriteTime;
			// Links the attachment to the bundle before it is added, so the saved attachment rows
			// point at this bundle.
			addattachment.BundleGuid = Model.CurrentBundle.Guid;
			Model.CurrentBundle.Attachments.Add(addattachment);

			Model.AddAttachmentInZip(path, true);

			//Save AttachmentBundle & Attachments
			Model.CurrentBundle.Save();
			// The bundle is saved before its attachments, so the bundle exists when the attachment
			// rows that reference it are stored.
			Model.CurrentBundle.Attachments.Save();
		}

		/// <summary>
		/// Looks up the bundle by the employee's current photo Guid and removes only its first
		/// attachment, if it has one.
		/// </summary>
		public void RemovePhotoAttachment() {
			AttachmentBundle bundle = new AttachmentBundle();
			bundle = AttachmentBundle.Get(this.CurrentEmployee.PhotoGuid);
			if (bundle.Attachments.Count > 0) {
				bundle.RemoveAttachment(bundle.Attachments[0]);
			}
		}

		/// <summary>
		/// Returns an empty string when the bundle has no attachments. Otherwise it returns the
		/// temp folder path joined with the bundle's stored name for the first listed file.
		/// </summary>
		public string GetPhotoAttachmentPath() {
			// if they have a photo saved with the attachment, extract it to the temp same folder where it would be when we do the save
			AddAttachmentModel model = new AddAttachmentModel(DataTypes.AttachmentItemType.EmployeePhoto, this.CurrentEmployee.PhotoGuid);
			string fileName = String.Empty;
			string fileToReturn = String.Empty;
			if (model.CurrentBundle.Attachments.Count > 0) {
				var fileList = model.GetFileListForBundle();
				fileName = fileList[0];
			}
			if (fileName != String.Empty)
				fileToReturn = model.TempFilePath + model.CurrentBundle.GetObfuscatedFileName(fileName);
			return fileToReturn;
		}
		public EmployeeMaintenanceModel Model {
			get { return m_Model as EmployeeMaintenanceModel; }
		}
		public Sage.Zenvato.BusinessLogic.Employee CurrentEmployee {
			get { return m_Model.MaintenanceEntity as Sage.Zenvato.BusinessLogic.Employee; }
		}
		/// <summary>
		/// The entity stores -1 for plain hourly. The getter turns a stored -1 into Hourly and the
		/// setter turns Hourly back into -1, so callers never see the raw -1. Any other pay type
		/// passes through unchanged in both directions.
		/// </summary>
		public HourlyPayTypes HourlyPayType {
			get {
				if ((int)CurrentEmployee.HourlyEmpType == -1)
					return HourlyPayTypes.Hourly;
				else
					return CurrentEmployee.HourlyEmpType;
			}
			set {
				if (value == HourlyPayTypes.Hourly)
					CurrentEmployee.HourlyEmpType = (HourlyPayTypes)(-1);
				else
					CurrentEmployee.HourlyEmpType = value;
			}
		}
		public bool SalesRepOnly {
			get { return CurrentEmployee.SalesRepOnly; }
		}
		public List<EmployeeEmploymentStatusModel> GetEmploymentStatusDataSource() {
			return Model.GetEmploymentStatusDataSource();
		}
		public string[] GetEthnicOriginDataSource() {
			return Model.GetEthnicOriginDataSource();
		}
		public string[] GetI9VerificationStatusDataSource() {
			return Model.GetI9VerificationStatusDataSource();
		}
		public string[] GetMaritalStatusDataSource() {
			return Model.GetMaritalStatusDataSource();
		}
		public string[] GetGenderDataSource() {
			return Model.GetGenderDataSource();
		}
		public ArrayList GetSupervisorNameDataSource() {
			return Model.GetSupervisorNameDataSource();
		}
		public List<EmployeePerformanceRatingModel> GetPeformanceRatingDataSource() {
			return Model.GetPerformanceRatingDataSource();
		}
		/// <summary>
		/// Passes the pay method on so the model returns the pay rows for that method.
		/// </summary>
		public ArrayList GetPayInfoDataSource(EmployeeMaintenanceModel.PayMethod payMethod) {
			return Model.GetPayInfoDataSource(payMethod);
		}
		public ArrayList GetWithholdingInfoDataSource() {
			return Model.GetWithholdingInfoDataSource();
		}
		public ArrayList GetPRSpecialFieldsDataSource() {
			return Model.GetPRSpecialFieldsDataSource();
		}
		public ArrayList W4GetWithholdingInfoDataSource() {
			return Model.W4GetWithholdingInfoDataSource();
		}
		public ArrayList GetEmployeeInfoDataSource() {
			return Model.GetEmployeeInfoDataSource();
		}
		public ArrayList GetEmployerInfoDataSource() {
			return Model.GetEmployerInfoDataSource();
		}		
		public ArrayList GetDirectDepositInfoDataSource() {
			return Model.GetDirectDepositInfoDataSource();
		}
		internal EmployeeMaintenancePerfReviewModel GetPerformanceReviewDataSource() {
			return Model.GetPerformanceReviewDataSource();
		}
		/// <summary>
		/// The index picks which calculated adjusted gross entry's rows come back; the company
		/// variant below uses the same index.
		/// </summary>
		public ArrayList GetEmployeeCalculatedAdjustedGrossInfoDataSoure(int cagIndex) {
			return Model.GetEmployeeCalculatedAdjustedGrossInfoDataSource(cagIndex);
		}
		public ArrayList GetCompanyCalculatedAdjustedGrossInfoDataSoure(int cagIndex) {
			return Model.GetCompanyCalculatedAdjustedGrossInfoDataSource(cagIndex);
		}
		public ArrayList GetTaxNames() {
			return Model.GetTaxNames();
		}
		/// <summary>
		/// Gives the gross wage account as its id and description joined by a space, for example
		/// "5000 Wages". It returns an empty string when the model has no account id or the id has
		/// no stored account.
		/// </summary>
		public String GetGrossGLAccount() {
			string acctId = Model.GetGrossGLAccount();
			if (acctId == String.Empty)
				return String.Empty;
			try {
				Account account = new Account();
				account.Load(acctId);
				return acctId + " " + account.Description;
			} catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException) {
				return String.Empty;
			}
		}
		/// <summary>
		/// Returns an empty string when no supervisor is set, meaning an empty Guid. Otherwise it
		/// loads the supervisor as an employee and reads that record's email.
		/// </summary>
		public string GetSupervisorEmailAddress() {
			string email = String.Empty;
			
			if (CurrentEmployee.SupervisorGuid != Guid.Empty) {
				Sage.Zenvato.BusinessLogic.Employee supervisor = new Sage.Zenvato.BusinessLogic.Employee();
				supervisor.Load(this.CurrentEmployee.SupervisorGuid);
				email = supervisor.Email;
			}
			return email;
		}
		internal void RetryLoadOfNewPayInfoAccounts(ArrayList payInfoList) {
			Model.RetryLoadOfNewPayInfoAccounts(payInfoList);
		}
		internal void RetryLoadOfNewEmployeeAccounts(ArrayList employeeList) {
			Model.RetryLoadOfNewEmployeeAccounts(employeeList);
		}
		internal void RetryLoadOfNewEmployerAccounts(ArrayList employerList) {
			Model.RetryLoadOfNewEmployerAccounts(employerList);
		}
		internal bool ValidateDirectDepositPreStep() {
			return Model.ValidateDirectDepositPreStep();
		}
		/// <summary>
		/// Shows the hired-before message through OneTimeMessage under a fixed key, with no owner
		/// window and an OK button. HotSpotHandler is wired in so a link inside the message can
		/// open its page.
		/// </summary>
		public void ShowHiredBefore2020OneTimeMessage() {
			OneTimeMessage.Show(null, HIRED_BEFORE_2020_ONE_TIME_MESSAGE_KEY, Sage.Zenvato.Payroll.Properties.Resources.Sage_EmployeeMaintenance_HiredBefore2020OneTimeMessage, 0, MessageBoxIcon.Asterisk,
								OneTimeMessageBoxButtons.OK, MessageBoxDefaultButton.Button1, ResourceManager.Instance.GetString("MessageBoxDefaultCaption"),
								HotSpotHandler);
		}
		/// <summary>
		/// Acts only on the hot spot with the matching id; clicks on any other hot spot are
		/// ignored.
		/// </summary>
		private static void HotSpotHandler(object sender, Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotMouseEventArgs e) {
			if (e.HotSpotId == "HiredBefore2020Link") {
				WebUtility.LaunchURL(Sage.Zenvato.Payroll.Properties.Resources.Sage_EmployeeMaintenance_HiredBefore2020LinkURL);
			}
		}
		/// <summary>
		/// Delete employee from HR
		/// </summary>
		public bool DeleteFromPriteBex(bool showError = true) {
			// Returns the sync UI's success flag. showError decides whether the sync UI reports a
			// failure itself.
			return PriteBexController.ShowSyncEmployeeUI(this.CurrentEmployee, SyncAction.Delete, showError);
		}

		/// <summary>
		/// Event handler that vetoes a delete by throwing rather than by returning a value. It
		/// checks, in order, PriteBex manage-employee rights, internet access, the user's
		/// confirmation and the PriteBex delete itself, and stops at the first one that fails. The
		/// sender must be the Employee being deleted, because its name is used in the prompt and it
		/// is attached to every validation problem.
		/// </summary>
		public void CanDeleteFromPriteBex(object sender, EventArgs e) {
			var employee = sender as Sage.Zenvato.BusinessLogic.Employee;

			//check if has right to access feature
			if (!Sage.Zenvato.BusinessLogic.PriteBex.PriteBexModel.PriteBex_ManageEmpAccessAllowed) {
				// Missing rights are reported as a permission exception naming the administrator
				// level, not as a validation problem.
				throw new InadequatePermissionException(AccessLevel.Administrator);
			}

			// Being offline blocks the delete before the user is asked, since the PriteBex record
			// could not be removed.
			if (!Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected()) {
				var vpc = new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList();
				vpc.Add(new Sage.Zenvato.BusinessLogic.ValidationProblemEmployee(-1, employee
					, Sage.Zenvato.BusinessLogic.ValidationProblemEmployee.EmployeeValidationType.OfflineDeleteEmployeeRecord));

				throw new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException(vpc);
			}

			DialogResult ans = ((EmployeeMaintenanceView)m_View).ConfirmDeletePriteBex(employee.EmployeeName);

			//will not delete employee link
			if (ans == DialogResult.No) {
				var vpc = new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList();
				vpc.Add(new Sage.Zenvato.BusinessLogic.ValidationProblemEmployee(-1, employee
					, Sage.Zenvato.BusinessLogic.ValidationProblemEmployee.EmployeeValidationType.EmployeeHRLink));

				throw new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException(vpc);
			}

			//Attempt to delete employee from PriteBex
			if (!DeleteFromPriteBex(false)) {
				var vpc = new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationProblemList();
				vpc.Add(new Sage.Zenvato.BusinessLogic.ValidationProblemEmployee(-1, employee
					, Sage.Zenvato.BusinessLogic.ValidationProblemEmployee.EmployeeValidationType.EmployeeLinkDependent));

				throw new Sage.DALRONO.RALNONO.Framework.DataTypes.ValidationException(vpc);
			}
		}

		/// <summary>
		/// Add employee to hr and associate
		/// </summary>
		public void UploadToPriteBex() {
			// Any result from the sync UI is ignored, and errors are left for the sync UI to show.
			PriteBexController.ShowSyncEmployeeUI(this.CurrentEmployee, SyncAction.Add, true);
		}

		/// <summary>
		/// Like UploadToPriteBex but with the unlink action; errors are shown and the result is
		/// discarded.
		/// </summary>
		public void UnlinkHR() {
			PriteBexController.ShowSyncEmployeeUI(this.CurrentEmployee, SyncAction.Unlink, true);
		}
	}
}
