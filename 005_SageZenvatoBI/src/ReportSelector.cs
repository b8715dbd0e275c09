/*
 * Abstract base for report browsers. Subclasses enumerate folders and reports and prepare a run,
 * while the base checks folder permissions, launches reports through the licence gate and records
 * a repository marker. RunReport runs the gate, lets the subclass prepare and possibly track the
 * report, then launches it by numeric ID and turns failures into message boxes. ValidateRepository
 * records a report-selector launch when no repository and no product record exist. LoadLicenseData
 * later reads that marker, so a trial can start even if a repository appears afterwards.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BI
{
	public abstract class ReportSelector
	{
		/// <summary>
		/// Numeric folder IDs; CurrentUserHasAccess parses string folder IDs and matches them
		/// against these.
		/// </summary>
		protected enum FolderIDs
		{
			Purchases = 1,
			Sales = 2,
			Financials = 3,
			Inventory = 4,
			Jobs = 5,
			Dashboard = 6
		}

		/// <summary>
		/// A true result only triggers usage tracking; RunReport launches the report either way.
		/// </summary>
		protected abstract bool PreRunReport(string reportID, bool checkFolderSecurity, out string reportName);
		public abstract bool GetFirstFolder(out string ID, out string name);
		public abstract bool GetNextFolder(out string ID, out string name);
		public abstract bool GetFirstReport(string FolderID, out string ID, out string name, out string desc);
		public abstract bool GetNextReport(out string ID, out string name, out string desc);

		public ReportSelector()
		{
		}

		~ReportSelector()
		{
		}

		/// <summary>
		/// Grants access when user security is off or the current user is the company record. It
		/// denies access when there is no company context or current user, and when the folder ID
		/// is not numeric, since the FormatException is caught. Unknown folder numbers are allowed.
		/// Each known folder requires full rights on every permission listed for it.
		/// </summary>
		protected bool CurrentUserHasAccess(string folderID)
		{
			bool hasAccess = false;

			try
			{
				if (CompanyContext.Instance != null && CompanyContext.Instance.CurrentUser != null)
				{
					if (User.IsUserSecurityEnabled() && !CompanyContext.Instance.CurrentUser.IsCompanyRecord)
					{
						int folderIDNum = int.Parse(folderID);
						User admin = CompanyContext.Instance.CurrentUser;

						switch (folderIDNum)
						{
						// Requires every right checked by the Financials, Inventory and Sales
						// cases together.
						case (int)FolderIDs.Dashboard://this is for dahsboard, we need to have all the permissions
							hasAccess = admin.HasFullRights(DataTypes.PermissionType.ReportPurchasesViewAndBuild) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportPurchasesViewAndBuildCustom) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportSalesViewAndBuild) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportSalesViewAndBuildCustom) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportCashForecastAccess) &&
										admin.HasFullRights(DataTypes.PermissionType.SimpleTrialBalanceReportAccess) &&
										admin.HasFullRights(DataTypes.PermissionType.SimpleProfitLossReportAccess) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportPayrollViewAndBuild) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportPayrollViewAndBuildCustom) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportInventoryViewAndBuildCustom);
							break;
						case (int)FolderIDs.Financials:
							hasAccess = admin.HasFullRights(DataTypes.PermissionType.ReportPurchasesViewAndBuild) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportPurchasesViewAndBuildCustom) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportSalesViewAndBuild) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportSalesViewAndBuildCustom);
							break;
						case (int)FolderIDs.Inventory:
							hasAccess = admin.HasFullRights(DataTypes.PermissionType.ReportPayrollViewAndBuild) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportPayrollViewAndBuildCustom) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportInventoryViewAndBuildCustom);
							break;
						case (int)FolderIDs.Purchases:
							hasAccess = admin.HasFullRights(DataTypes.PermissionType.ReportFinancialsViewAndBuild) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportFinancialsViewAndBuildCustom) &&
										admin.HasFullRights(DataTypes.PermissionType.ReportJobsViewAndBuildCustom);
							break;
						case (int)FolderIDs.Sales:
							hasAccess = admin.HasFullRights(DataTypes.PermissionType.ReportCashForecastAccess) &&
										admin.HasFullRights(DataTypes.PermissionType.SimpleTrialBalanceReportAccess) &&
										admin.HasFullRights(DataTypes.PermissionType.SimpleProfitLossReportAccess);
							break;
						case (int)FolderIDs.Jobs:
							hasAccess = admin.HasFullRights(DataTypes.PermissionType.ReportJobsViewAndBuild);
							break;
						default:
							hasAccess = true;
							break;
						}
					}
					else
					{
						hasAccess = true;
					}
				}
			}
			catch (Exception)
			{
				hasAccess = false;
			}

			return hasAccess;
		}


		/// <summary>
		/// A false result from the licence gate ends the call silently. A report ID that is not a
		/// valid long raises FormatException, which ends in the general failure message.
		/// </summary>
		public void RunReport(string reportID, bool checkFolderSecurity)
		{
			try
			{
				if (!RegistrationManager.CheckForNagAndRegistration(reportID))
					return;

				string reportName;
				if (PreRunReport(reportID, checkFolderSecurity, out reportName))
				{
					PEPDataCollector.Instance.TrackBusinessIntelligenceReport(reportName);
				}
				
				Launcher.LaunchReport(long.Parse(reportID));
			}
			catch (System.Security.SecurityException)
			{
				ZenvatoMessageBox.Show(
					IntegratorHelper.GetActiveWindow(),
					6595,
					MessageBoxIcon.Warning,
                    MessageBoxExButtons.OK);
			}
			catch (InvalidDataException)
			{
				// InvalidDataException can come from SaveLicenseData when a stored code fails
				// validation.
				ZenvatoMessageBox.Show(
					IntegratorHelper.GetActiveWindow(),
					-1,
					Properties.Resources.LicenseFile_Missing_or_Corrupt,
					MessageBoxIcon.Information);
			}
			catch (FileNotFoundException)
			{
				ZenvatoMessageBox.Show(
					IntegratorHelper.GetActiveWindow(),
					-1,
					Properties.Resources.LicenseFile_Missing_or_Corrupt,
					MessageBoxIcon.Information);
			}
			catch (Exception)
			{
				ZenvatoMessageBox.Show(IntegratorHelper.GetActiveWindow(), -1, Properties.Resources.General_Failure, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Acts only when the repository folder is missing and the product has no record yet; the
		/// file is saved only when AddReportSelectorLaunch returns true.
		/// </summary>
		public static void ValidateRepository()
		{
			if (!Directory.Exists(IntegratorHelper.CurrentRepositoryPath))
			{
				using (RegistrationFile registrationFile = new RegistrationFile(true))
				{
					if (!registrationFile.ContainsKey(FlavorManager.GetProductID()))
					{
						if (registrationFile.AddReportSelectorLaunch())
							registrationFile.Save();
					}

				}
			}
		}

		/// <summary>
		/// The concrete subclass is obtained through IntegratorHelper; callers use this rather than
		/// constructing an abstract type.
		/// </summary>
		public static ReportSelector CreateInstance()
		{
			return IntegratorHelper.CreateSuperClass<ReportSelector>();
		}
	}
}
