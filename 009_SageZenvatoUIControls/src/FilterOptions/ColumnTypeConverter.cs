/*
 * Maps a column type to the filter panel kind and to the auto-fill source used for that column.
 * ToSDEType folds related column variants onto one SDEFilterPanelTypes value, and ToAutofillType
 * maps journal-entry and payroll column types onto AutoFillQueryManager source types. Both are
 * stateless switches. Any column type not listed falls back to the initial default, Account for
 * panels and ACCOUNT for auto-fill, so an unmapped type yields an account lookup rather than an
 * error.
 */
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	public static class ColumnTypeConverter
	{
		/// <summary>
		/// Several variants share one panel kind; for example GLAccount, GLAccount_Simple and
		/// GLAccount_Abbrv all give Account.
		/// </summary>
		public static SDEFilterPanelTypes ToSDEType(eColumnType colType)
		{
			// Returned for every column type not matched below.
			SDEFilterPanelTypes pnlType = SDEFilterPanelTypes.Account;

			switch(colType)
			{
      #region ACCOUNT TYPES
        // These three cases yield the same value as the default.
        case eColumnType.GLAccount:
        case eColumnType.GLAccount_Simple:
        case eColumnType.GLAccount_Abbrv:
					pnlType = SDEFilterPanelTypes.Account;
					break;
			#endregion ACCOUNT TYPES

      #region COST CODE TYPES
        // Group and simple cost code columns share the CostCode panel.
        case eColumnType.CostCode_Group:
        case eColumnType.CostCode_Simple:
					pnlType = SDEFilterPanelTypes.CostCode;
					break;
			#endregion COST CODE TYPES

      #region CUSTOMER TYPES
        case eColumnType.CustomerID:
        case eColumnType.CustomerSimple:
					pnlType = SDEFilterPanelTypes.Customer;
					break;
			#endregion CUSTOMER TYPES

      #region EMPLOYEE TYPES
        case eColumnType.EmployeeID:
        case eColumnType.EmployeeSimple:
					pnlType = SDEFilterPanelTypes.Employee;
					break;
			#endregion EMPLOYEE TYPES

      #region INVENTORY ITEM TYPES
        // Three inventory column types, including the separate InventoryID and InvItemID, all give
        // the InventoryItem panel.
        case eColumnType.InventoryID:
        case eColumnType.InvItemID:
        case eColumnType.InvItemSimple:
					pnlType = SDEFilterPanelTypes.InventoryItem;
					break;
			#endregion INVENTORY ITEM TYPES

      #region JOB TYPES
        case eColumnType.JobID:
        case eColumnType.JobID_Simple:
					pnlType = SDEFilterPanelTypes.Job;
					break;
			#endregion JOB TYPES

      #region PHASE TYPES
        case eColumnType.Phase:
        case eColumnType.Phase_Simple:
					pnlType = SDEFilterPanelTypes.Phase;
					break;
			#endregion PHASE TYPES

      #region VENDOR TYPES
        case eColumnType.VendorID:
        case eColumnType.VendorSimple:
					pnlType = SDEFilterPanelTypes.Vendor;
					break;
			#endregion VENDOR TYPES

      #region UNIVERSAL TIMESHEET TYPES
        // Universal timesheet columns split into three panel kinds: activity, charge item, and
        // combined activity-charge item, each with its simple variant.
        case eColumnType.UnivTimesheetActivity:
        case eColumnType.UnivTimesheetActivitySimple:
					pnlType = SDEFilterPanelTypes.ActivityItem;
					break;

        case eColumnType.UnivTimesheetChargeItem:
        case eColumnType.UnivTimesheetChargeItemSimple:
					pnlType = SDEFilterPanelTypes.ChargeItem;
					break;

        case eColumnType.UnivTimesheetActivityCharge:
        case eColumnType.UnivTimesheetActivityChargeSimple:
					pnlType = SDEFilterPanelTypes.ActivityChargeItem;
					break;
			#endregion UNIVERSAL TIMESHEET TYPES

      #region SALES REP TYPES
        case eColumnType.SalesRep:
        case eColumnType.SalesRepSimple:
					pnlType = SDEFilterPanelTypes.SalesRep;
					break;
			#endregion SALES REP TYPES

      #region CASH ACCOUNT TYPES
        // Receipt and payment cash columns both use the CashAccount panel.
        case eColumnType.ReceiptsCash_ID:
        case eColumnType.PaymentsCash_ID:
					pnlType = SDEFilterPanelTypes.CashAccount;
					break;
			#endregion CASH ACCOUNT TYPES
      
      #region SALES TAX TYPES
        // Sales tax has a single column type with no simple variant.
        case eColumnType.SalesTax:
					pnlType = SDEFilterPanelTypes.SalesTax;
					break;
			#endregion SALES TAX TYPES
			}

			return pnlType;
		}

		/// <summary>
		/// Unlike ToSDEType, each journal-entry column maps to its own source, and the To variants
		/// for customer, employee and vendor get their own TO sources.
		/// </summary>
		public static AutoFillQueryManager.AutoFillSourceType ToAutofillType(
        eColumnType colType)
		{
			// Fallback for unmapped column types; JE_Account_ID also maps to this value
			// explicitly.
			AutoFillQueryManager.AutoFillSourceType autoType = AutoFillQueryManager.AutoFillSourceType.ACCOUNT;

			switch (colType)
			{
				#region JOURNAL ENTRIES TYPES
				case eColumnType.JE_Account_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.ACCOUNT;
					break;
				case eColumnType.JE_Customer_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.CUSTOMER;
					break;
				case eColumnType.JE_CustomerTo_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.CUSTOMERTO;
					break;
				case eColumnType.JE_Employee_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.EMPLOYEE;
					break;
				case eColumnType.JE_EmployeeTo_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.EMPLOYEETO;
					break;
				case eColumnType.JE_Vendor_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.VENDOR;
					break;
				case eColumnType.JE_VendorTo_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.VENDORTO;
					break;
				case eColumnType.JE_CostCode_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.COSTCODE;
					break;
				case eColumnType.JE_InvItemID:
					autoType = AutoFillQueryManager.AutoFillSourceType.INVENTORY;
					break;
				case eColumnType.JE_Job_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.JOB;
					break;
				case eColumnType.JE_Phase_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.PHASE;
					break;
        case eColumnType.JE_Sub_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.SUB;
					break;
				// The activity-charge column maps to WORKCODE, while activity and charge item
				// columns map to ACTIVITY and CHARGE.
				case eColumnType.JE_UTimesheet_ActivityCharge_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.WORKCODE;
					break;
				case eColumnType.JE_UTimesheet_Activity_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.ACTIVITY;
					break;
				case eColumnType.JE_UTimesheet_ChargeItem_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.CHARGE;
					break;
        case eColumnType.JE_StandardStatement_ID:
					autoType = AutoFillQueryManager.AutoFillSourceType.STATEMENT;
					break;
				#endregion JOURNAL ENTRIES TYPES

				#region Universal Payroll Items
				// Each payroll item column maps to its own payroll item source.
				case eColumnType.UPP_CompanyTaxRawID:
					autoType = AutoFillQueryManager.AutoFillSourceType.COMPANY_TAX_ITEM;
					break;
				case eColumnType.UPP_EmployeeTaxRawID:
					autoType = AutoFillQueryManager.AutoFillSourceType.EMPLOYEE_TAX_ITEM;
					break;
				case eColumnType.UPP_PayAdjustRawID:
					autoType = AutoFillQueryManager.AutoFillSourceType.EMPLOYEE_PMT_ADJUST_ITEM;
					break;
				case eColumnType.UPP_PayDepositRawID:
					autoType = AutoFillQueryManager.AutoFillSourceType.EMPLOYEE_DEPOSIT_ITEM;
					break;
				case eColumnType.UPP_RetirementPlanRawID:
					autoType = AutoFillQueryManager.AutoFillSourceType.RETIREMENT_ITEM;
					break;
				#endregion Universal Payroll Items

				#region Universal Payroll Stuff
				// The payroll employee name column shares the EMPLOYEE source with JE_Employee_ID.
				case eColumnType.UPP_EmployeeNameRaw:
					autoType = AutoFillQueryManager.AutoFillSourceType.EMPLOYEE;
					break;
				#endregion Universal Payroll Stuff
			}

			return autoType;
		}
	}
}
