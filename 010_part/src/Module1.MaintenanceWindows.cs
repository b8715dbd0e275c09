/*
 * Entry points let native callers open managed list views, maintenance windows, wizards and
 * editors, turning null-terminated byte-string IDs into strings and handing them to
 * ZenvatoWindowManager or ShowListView. Most maintenance entry points first check the current
 * user's access levels and show message dialog 6595 (25390 for cash flow) when a check fails.
 * Modal launches wait for the window to close, read the edited value back from the returned view,
 * and write it into the caller's memory through a temporary ANSI buffer that is freed right after
 * the copy. The view is then disposed. Exceptions go to HandleManagedException, and a wait cursor
 * set before a launch is reset to the default afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ATL;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.UI;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Maintenance;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI.CashFlow;
using Sage.Zenvato.UI.Maintenance.SalesTax;
using Sage.Zenvato.UI.Tasks.Tickets;

internal partial class Module1
{
	/// <summary>
	/// The list view wrappers differ only in the DialogID they pass to ShowListView; they pass null
	/// as the second argument when there is no customer ID to hand over.
	/// </summary>
	internal static void ShowInventoryAdjustmentListView()
	{
		ShowListView(DialogID.lvInventoryAdjustment, null);
	}

	internal static void ShowDepositsListView()
	{
		ShowListView(DialogID.lvDeposit, null);
	}

	/// <summary>
	/// A null LCustID leaves custID null, so ShowListView gets null rather than an empty string.
	/// Otherwise the pointer is read up to its terminating zero byte.
	/// </summary>
	internal unsafe static void ShowExpenseTicketsListView(sbyte* LCustID)
	{
		string custID = null;
		if (LCustID != null)
		{
			custID = new string(LCustID);
		}
		ShowListView(DialogID.lvExpenseTicket, custID);
	}

	internal static void ShowSalesTaxCodesListView()
	{
		ShowListView(DialogID.lvSalesTaxCode, null);
	}

	internal static void ShowSalesTaxAuthorityListView()
	{
		ShowListView(DialogID.lvSalesTaxAuthority, null);
	}

	/// <summary>
	/// Passing 0 to GC.Collect collects only generation 0, so only the youngest objects are
	/// reclaimed by this call.
	/// </summary>
	internal static void ForceGCRun()
	{
		GC.Collect(0);
	}

	/// <summary>
	/// Reads YearEndDateValue up to its terminating zero byte and forwards the text unchanged to
	/// UpdateYearEndWizardDateUserPreference. No parsing or checking happens here.
	/// </summary>
	internal unsafe static void SetYearEndDateUserPreferenceValue(sbyte* YearEndDateValue)
	{
		YearEndWizardDateUserPreference.UpdateYearEndWizardDateUserPreference(new string(YearEndDateValue));
	}

	/// <summary>
	/// Same null handling as ShowExpenseTicketsListView: a null pointer reaches ShowListView as a
	/// null customer ID.
	/// </summary>
	internal unsafe static void ShowTimeTicketListView(sbyte* LCustID)
	{
		string custID = null;
		if (LCustID != null)
		{
			custID = new string(LCustID);
		}
		ShowListView(DialogID.lvTimeTicket, custID);
	}

	internal static void ShowItemSalesHistoryListView()
	{
		ShowListView(DialogID.lvItemSalesHistory, null);
	}

	internal static void ShowMyNotificationsListView()
	{
		ShowListView(DialogID.lvMyNotifications, null);
	}

	internal static void ShowNotificationRulesListView()
	{
		ShowListView(DialogID.lvNotificationRules, null);
	}

	internal static void ShowChangeOrdersListView()
	{
		ShowListView(DialogID.lvChangeOrders, null);
	}

	/// <summary>
	/// Returns m unchanged; source is never read.
	/// </summary>
	internal unsafe static CManagedView* vy(CManagedView* m, CManagedView* source)
	{
		return m;
	}

	/// <summary>
	/// Returns m unchanged; source is never read.
	/// </summary>
	internal unsafe static CManagedView* arh(CManagedView* m, CManagedView* source)
	{
		return m;
	}

	/// <summary>
	/// U1 marshalling hands the bool to native callers as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetUseLocalLogin()
	{
		return jc;
	}

	/// <summary>
	/// Returns m unchanged; source is never read.
	/// </summary>
	internal unsafe static OpenCompanyViewLauncher* wd(OpenCompanyViewLauncher* m, OpenCompanyViewLauncher* source)
	{
		return m;
	}

	/// <summary>
	/// Returns m unchanged; source is never read.
	/// </summary>
	internal unsafe static OpenCompanyViewLauncher* ari(OpenCompanyViewLauncher* m, OpenCompanyViewLauncher* source)
	{
		return m;
	}

	internal static IWin32Window GetOwnerWindow()
	{
		// GetActiveWindow returns zero when the calling thread has no active window. In that case
		// ApplicationSession.MainWindow becomes the owner instead of a wrapped native handle.
		IntPtr activeWindow = Win32.GetActiveWindow();
		IWin32Window result;
		if (activeWindow.ToInt64() != 0L)
		{
			result = new NativeWindowWrapper(activeWindow);
		}
		else
		{
			result = ApplicationSession.MainWindow;
		}
		return result;
	}

	/// <summary>
	/// stringID is both input and output. It supplies the ID to open, and after a modal launch it
	/// receives the ID shown in the view's SDE control. nIDLength is passed to sstrcpy along with
	/// that buffer, and each wrapper supplies its own value.
	/// </summary>
	internal unsafe static void LaunchMaintenanceWindow(DialogID dialogID, sbyte* stringID, [MarshalAs(UnmanagedType.U1)] bool modal, int nIDLength)
	{
		try
		{
			// The cursor reset after the catch block runs whether the launch succeeded or an
			// exception was handled, so the wait cursor does not stick.
			Cursor.Current = Cursors.WaitCursor;
			string idText = new string(stringID);
			// The window receives the ID text as its only launch parameter.
			object[] theParameters = new object[]
			{
				idText
			};
			if (modal)
			{
				BaseMaintenanceView baseMaintenanceView = null;
				try
				{
					// LaunchWindowModal returns after the dialog closes. The as cast yields null
					// for any other window type.
					baseMaintenanceView = (ZenvatoWindowManager.LaunchWindowModal(dialogID, theParameters) as BaseMaintenanceView);
					// SDE's text is copied into unmanaged ANSI memory so sstrcpy can work on two
					// byte pointers. For example, if the user leaves "1200" in SDE, that text is
					// what is handed to sstrcpy for the caller's buffer. The temporary block is
					// freed immediately afterwards.
					IntPtr intPtr = Marshal.StringToHGlobalAnsi(baseMaintenanceView.SDE.Text);
					sbyte* ptr = (sbyte*)(void*)intPtr;
					sstrcpy(stringID, ptr, nIDLength);
					IntPtr intPtr2 = (IntPtr)(void*)ptr;
					Marshal.FreeHGlobal(intPtr2);
				}
				finally
				{
					// Disposal sits in finally so the view is released even when reading SDE or
					// copying throws.
					if (baseMaintenanceView != null)
					{
						baseMaintenanceView.Dispose();
					}
				}
			}
			else
			{
				// A non-modal launch returns without waiting, so stringID is never written back on
				// this path.
				ZenvatoWindowManager.LaunchWindow(dialogID, theParameters);
			}
		}
		catch (Exception theException)
		{
			// Exceptions are reported here and do not propagate back to the native caller.
			HandleManagedException(theException);
		}
		Cursor.Current = Cursors.Default;
	}

	internal unsafe static void ShowAccountMaintenance(sbyte* accountID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		// Account IDs pass 16 as the length, while most other wrappers here pass 21.
		LaunchMaintenanceWindow(DialogID.maintAccount, accountID, modal, 16);
	}

	/// <summary>
	/// Unlike the overload that takes a tab, this one runs no access check before delegating.
	/// </summary>
	internal unsafe static void ShowEmployeeMaintenance(sbyte* employeeID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		LaunchMaintenanceWindow(DialogID.maintEmployee, employeeID, modal, 21);
	}

	internal unsafe static void ShowEmployeeMaintenance(sbyte* employeeID, [MarshalAs(UnmanagedType.U1)] bool modal, int tab)
	{
		// The employee profile and payroll setup access levels must both be above 3. Otherwise
		// message 6595 is shown and nothing is launched.
		if (3 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atEmpProfileAccess) && 3 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atPayrollSetupAccess))
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				string employeeIDText = new string(employeeID);
				// The tab index travels as a second launch parameter after the employee ID.
				object[] theParameters = new object[]
				{
					employeeIDText,
					tab
				};
				if (modal)
				{
					BaseMaintenanceView baseMaintenanceView = null;
					try
					{
						// Same modal write-back as LaunchMaintenanceWindow, with the length fixed
						// at 21.
						baseMaintenanceView = (ZenvatoWindowManager.LaunchWindowModal(DialogID.maintEmployee, theParameters) as BaseMaintenanceView);
						IntPtr intPtr = Marshal.StringToHGlobalAnsi(baseMaintenanceView.SDE.Text);
						sbyte* ptr = (sbyte*)(void*)intPtr;
						sstrcpy(employeeID, ptr, 21);
						IntPtr intPtr2 = (IntPtr)(void*)ptr;
						Marshal.FreeHGlobal(intPtr2);
					}
					finally
					{
						if (baseMaintenanceView != null)
						{
							baseMaintenanceView.Dispose();
						}
					}
				}
				else
				{
					ZenvatoWindowManager.LaunchWindow(DialogID.maintEmployee, theParameters);
				}
			}
			catch (Exception theException)
			{
				HandleManagedException(theException);
			}
		}
		else
		{
			ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
		}
		// Reached on both the launch path and the denial path, so the cursor is reset either way.
		Cursor.Current = Cursors.Default;
	}

	internal unsafe static void ShowVendorMaintenance(sbyte* vendorID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		// Vendor and customer maintenance need an access level above 0 for their entry permission,
		// then delegate to LaunchMaintenanceWindow.
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atVendorsEntry))
		{
			LaunchMaintenanceWindow(DialogID.maintVendor, vendorID, modal, 21);
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	internal unsafe static void ShowCostCodeMaintenance(sbyte* costcodeID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		// The cost code, phase, job and purchase order wrappers all gate on atCostCodesEdit.
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atCostCodesEdit))
		{
			LaunchMaintenanceWindow(DialogID.maintCostCode, costcodeID, modal, 21);
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	internal unsafe static void ShowPhaseMaintenance(sbyte* phaseID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atCostCodesEdit))
		{
			LaunchMaintenanceWindow(DialogID.maintPhaseCode, phaseID, modal, 21);
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	internal unsafe static void ShowJobMaintenance(sbyte* jobID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atCostCodesEdit))
		{
			LaunchMaintenanceWindow(DialogID.maintJob, jobID, modal, 21);
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	internal unsafe static void ShowPurchaseOrderMaintenance(sbyte* jobID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atCostCodesEdit))
		{
			// Opens maintPO with the value in jobID and passes 37 as the length.
			LaunchMaintenanceWindow(DialogID.maintPO, jobID, modal, 37);
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	internal unsafe static void ShowCustomerMaintenance(sbyte* customerID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atCustomersEntry))
		{
			LaunchMaintenanceWindow(DialogID.maintCustomer, customerID, modal, 21);
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	internal unsafe static void ShowPayrollTaxMaintenance(sbyte* taxID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		// Payroll tax maintenance and its beginning-balance counterpart both require payroll setup
		// access above 0 and pass 9 as the length.
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atPayrollSetupAccess))
		{
			LaunchMaintenanceWindow(DialogID.maintPayrollTaxes, taxID, modal, 9);
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	/// <summary>
	/// formula points to one string slot, and greaterData, minData and percentageData each start a
	/// run of 15 string slots spaced 4 bytes apart. The slots are read into the editor and, after a
	/// modal edit, overwritten with the edited values.
	/// </summary>
	internal unsafe static void ShowFormulaEditor(sbyte* taxID, [MarshalAs(UnmanagedType.U1)] bool modal, ATL.ba* formula, ATL.ba* greaterData, ATL.ba* minData, ATL.ba* percentageData)
	{
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atPayrollSetupAccess))
		{
			// rowCount bounds both the read loop and the write-back loop, so both sides handle
			// exactly 15 rows.
			int rowCount = 15;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				string taxID2 = new string(taxID);
				decimal[] greaterValues = new decimal[rowCount];
				decimal[] minValues = new decimal[rowCount];
				decimal[] percentageValues = new decimal[rowCount];
				int row = 0;
				while (row < rowCount)
				{
					// Row offsets step by 4 bytes: row 0 is at byte 0, row 2 at byte 8 and row 14
					// at byte 56.
					int offset = row * 4;
					// decimal.Parse uses the current culture. Text that does not parse throws
					// FormatException, which skips the launch and lands in HandleManagedException.
					greaterValues[row] = decimal.Parse(new string(GetString((ATL.bb*)((byte*)greaterData + offset))));
					minValues[row] = decimal.Parse(new string(GetString((ATL.bb*)((byte*)minData + offset))));
					percentageValues[row] = decimal.Parse(new string(GetString((ATL.bb*)((byte*)percentageData + offset))));
					row++;
				}
				// Launch parameters are ordered as tax ID, formula text, then the greater, minimum
				// and percentage arrays.
				object[] theParameters = new object[]
				{
					taxID2,
					new string(GetString((ATL.bb*)formula)),
					greaterValues,
					minValues,
					percentageValues
				};
				if (modal)
				{
					ZenvatoDialog zenvatoDialog = null;
					try
					{
						zenvatoDialog = (ZenvatoWindowManager.LaunchWindowModal(DialogID.maintFormulaEditor, theParameters) as ZenvatoDialog);
						// The write-back reads Formula, GrossMoreThan, Withhold and PlusPercent
						// from the view, so the dialog returned must be a SimpleFormulaEditorView.
						SimpleFormulaEditorView simpleFormulaEditorView = zenvatoDialog as SimpleFormulaEditorView;
						IntPtr intPtr = Marshal.StringToHGlobalAnsi(simpleFormulaEditorView.Formula);
						sbyte* ptr = (sbyte*)(void*)intPtr;
						// AssignString stores the edited formula into the caller's formula slot,
						// using the temporary ANSI copy freed just below.
						AssignString(formula, ptr);
						IntPtr intPtr2 = (IntPtr)(void*)ptr;
						Marshal.FreeHGlobal(intPtr2);
						int i = 0;
						while (i < rowCount)
						{
							// Each row writes GrossMoreThan into greaterData, Withhold into
							// minData and PlusPercent into percentageData, at the same slot
							// offsets used when reading.
							IntPtr intPtr3 = Marshal.StringToHGlobalAnsi(simpleFormulaEditorView.GrossMoreThan[i].ToString());
							sbyte* ptr2 = (sbyte*)(void*)intPtr3;
							int slotOffset = i * 4;
							AssignString((ATL.ba*)((byte*)greaterData + slotOffset), ptr2);
							IntPtr intPtr4 = (IntPtr)(void*)ptr2;
							Marshal.FreeHGlobal(intPtr4);
							IntPtr intPtr5 = Marshal.StringToHGlobalAnsi(simpleFormulaEditorView.Withhold[i].ToString());
							sbyte* ptr3 = (sbyte*)(void*)intPtr5;
							AssignString((ATL.ba*)((byte*)minData + slotOffset), ptr3);
							IntPtr intPtr6 = (IntPtr)(void*)ptr3;
							Marshal.FreeHGlobal(intPtr6);
							IntPtr intPtr7 = Marshal.StringToHGlobalAnsi(simpleFormulaEditorView.PlusPercent[i].ToString());
							sbyte* ptr4 = (sbyte*)(void*)intPtr7;
							AssignString((ATL.ba*)((byte*)percentageData + slotOffset), ptr4);
							IntPtr intPtr8 = (IntPtr)(void*)ptr4;
							Marshal.FreeHGlobal(intPtr8);
							i++;
						}
					}
					finally
					{
						if (zenvatoDialog != null)
						{
							zenvatoDialog.Dispose();
						}
					}
				}
				else
				{
					// The non-modal path opens the formula editor with the same arguments, and
					// nothing is written back to the caller.
					ZenvatoWindowManager.LaunchWindow(DialogID.maintFormulaEditor, theParameters);
				}
			}
			catch (Exception theException)
			{
				HandleManagedException(theException);
			}
			// Reset only on the permitted path; the denial branch below does not touch the cursor.
			Cursor.Current = Cursors.Default;
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	internal unsafe static void ShowBeginningPayrollTaxMaintenance(sbyte* taxID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atPayrollSetupAccess))
		{
			LaunchMaintenanceWindow(DialogID.maintBeginningPayrollTaxes, taxID, modal, 9);
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	internal static void ShowEmployeeSettings()
	{
		try
		{
			// Requires employee profile access above 3. The owner window is chosen the same way as
			// in GetOwnerWindow, with the logic written inline.
			if (3 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atEmpProfileAccess))
			{
				IWin32Window owner = null;
				IntPtr activeWindow = Win32.GetActiveWindow();
				IntPtr ptr = activeWindow;
				if (ptr.ToInt64() != 0L)
				{
					owner = new NativeWindowWrapper(ptr);
				}
				else
				{
					owner = ApplicationSession.MainWindow;
				}
				// No wait cursor is set here, unlike the maintenance launchers.
				EmployeeSettingsFactory.StartWindow(owner);
			}
			else
			{
				ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
			}
		}
		catch (Exception theException)
		{
			HandleManagedException(theException);
		}
	}

	internal static void RunPayrollReclassification()
	{
		try
		{
			// Requires both employee profile and payroll setup access above 3 before
			// reclassification runs.
			if (3 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atEmpProfileAccess) && 3 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atPayrollSetupAccess))
			{
				IWin32Window owner = null;
				IntPtr activeWindow = Win32.GetActiveWindow();
				IntPtr ptr = activeWindow;
				if (ptr.ToInt64() != 0L)
				{
					owner = new NativeWindowWrapper(ptr);
				}
				else
				{
					owner = ApplicationSession.MainWindow;
				}
				ReclassifyPayrollFactory.RunReclassification(owner);
			}
			else
			{
				ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
			}
		}
		catch (Exception theException)
		{
			HandleManagedException(theException);
		}
	}

	/// <summary>
	/// No access check is made. ID is read as the starting code or rate ID and, after a modal run,
	/// overwritten with the selection.
	/// </summary>
	internal unsafe static void ShowSalesTaxWizard(sbyte* ID, [MarshalAs(UnmanagedType.U1)] bool isCode, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		try
		{
			Cursor.Current = Cursors.WaitCursor;
			string id = new string(ID);
			// isCode is passed to the wizard as the text "True" or "False", not as a bool.
			string text = isCode ? "True" : "False";
			object[] theParameters = new object[]
			{
				id,
				text
			};
			if (modal)
			{
				SalesTaxWizardView salesTaxWizardView = null;
				try
				{
					salesTaxWizardView = (ZenvatoWindowManager.LaunchWindowModal(DialogID.maintSalesTaxWizard, theParameters) as SalesTaxWizardView);
					sbyte* selectedID;
					// isCode decides which selection comes back: SelectedCodeID when true,
					// SelectedRateID otherwise. Either one is handed to sstrcpy with a length of
					// 9.
					if (isCode)
					{
						IntPtr intPtr = Marshal.StringToHGlobalAnsi(salesTaxWizardView.SelectedCodeID);
						selectedID = (sbyte*)(void*)intPtr;
					}
					else
					{
						IntPtr intPtr2 = Marshal.StringToHGlobalAnsi(salesTaxWizardView.SelectedRateID);
						selectedID = (sbyte*)(void*)intPtr2;
					}
					sstrcpy(ID, selectedID, 9);
					IntPtr intPtr3 = (IntPtr)(void*)selectedID;
					Marshal.FreeHGlobal(intPtr3);
				}
				finally
				{
					if (salesTaxWizardView != null)
					{
						salesTaxWizardView.Dispose();
					}
				}
			}
			else
			{
				ZenvatoWindowManager.LaunchWindow(DialogID.maintSalesTaxWizard, theParameters);
			}
		}
		catch (Exception theException)
		{
			HandleManagedException(theException);
		}
		Cursor.Current = Cursors.Default;
	}

	internal unsafe static void ShowCashFlowView(sbyte* ID, [MarshalAs(UnmanagedType.U1)] bool modal)
	{
		// All fourteen listed permissions must be above 0. The && chain stops at the first level
		// that is 0 or less and shows message 25390.
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBatchRecurringCashFlowTransaction) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountTransferMoneyAndDataEntryDefault) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountTransfer) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountVoidCheck) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountEnterCreditCardCharge) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountEnterCreditCardRefund) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountEnterInterest) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountEnterOtherCashFlowTransactions) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountMakeGeneralJournalEntry) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountCashManagerAccess) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atGeneralJournalEntry) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountEnterDeposit) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountEnterMiscellaneousCash) && 0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atBankAccountMakeUndepositedFundsDeposit))
		{
			// When CashFlowPostFirst returns false, the method returns without opening the view,
			// without showing a message and without changing the cursor.
			bool flag = GeneralInterop.CashFlowPostFirst(Win32.GetActiveWindow());
			if (flag)
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					string idText = new string(ID);
					object[] theParameters = new object[]
					{
						idText
					};
					if (modal)
					{
						CashFlowEditView cashFlowEditView = null;
						try
						{
							cashFlowEditView = (ZenvatoWindowManager.LaunchWindowModal(DialogID.maintCashFlowView, theParameters) as CashFlowEditView);
							Control sde = cashFlowEditView.SDE;
							// If the view has no SDE control, the caller's ID buffer is left as it
							// was.
							if (cashFlowEditView.SDE != null)
							{
								IntPtr intPtr = Marshal.StringToHGlobalAnsi(sde.Text);
								sbyte* ptr = (sbyte*)(void*)intPtr;
								sstrcpy(ID, ptr, 21);
								IntPtr intPtr2 = (IntPtr)(void*)ptr;
								Marshal.FreeHGlobal(intPtr2);
							}
						}
						finally
						{
							if (cashFlowEditView != null)
							{
								cashFlowEditView.Dispose();
							}
						}
					}
					else
					{
						ZenvatoWindowManager.LaunchWindow(DialogID.maintCashFlowView, theParameters);
					}
				}
				catch (Exception theException)
				{
					HandleManagedException(theException);
				}
				Cursor.Current = Cursors.Default;
				return;
			}
		}
		else
		{
			ShowMessageDialog(25390, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
		}
	}

	internal unsafe static void ShowTimeTicketEntry(sbyte* ID, [MarshalAs(UnmanagedType.U1)] bool modal, CManagedView.IDParameterType eWhatTypeIs)
	{
		// Ticket entry requires service job ticket entry access above 0.
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atServiceJobTicketEntry))
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				string text = new string(ID);
				// theParameters stays null when the text is empty or when eWhatTypeIs is none of
				// the five handled cases, and the window is then launched with null parameters.
				object[] theParameters = null;
				switch (eWhatTypeIs)
				{
				case CManagedView.IDParameterType.Ticket:
					if (!string.IsNullOrEmpty(text))
					{
						// Ticket, invoice, payment and payment batch IDs are paired with an
						// integer tag (0, 1, 3 or 4) that tells the window which kind of ID it
						// received.
						theParameters = new object[]
						{
							text,
							0
						};
					}
					break;
				case CManagedView.IDParameterType.Invoice:
					if (!string.IsNullOrEmpty(text))
					{
						theParameters = new object[]
						{
							text,
							1
						};
					}
					break;
				case CManagedView.IDParameterType.LClaim:
					if (!string.IsNullOrEmpty(text))
					{
						// LClaim sends only a Guid parsed from the text. Text not in GUID format
						// makes the Guid constructor throw FormatException, which is handled
						// below.
						theParameters = new object[]
						{
							new Guid(text)
						};
					}
					break;
				case CManagedView.IDParameterType.Payment:
					if (!string.IsNullOrEmpty(text))
					{
						theParameters = new object[]
						{
							text,
							3
						};
					}
					break;
				case CManagedView.IDParameterType.PaymentBatch:
					if (!string.IsNullOrEmpty(text))
					{
						theParameters = new object[]
						{
							text,
							4
						};
					}
					break;
				}
				if (modal)
				{
					TimeTicketView timeTicketView = null;
					try
					{
						// The modal result is only disposed; nothing is copied back into ID.
						timeTicketView = (ZenvatoWindowManager.LaunchWindowModal(DialogID.maintTimeTicketEntry, theParameters) as TimeTicketView);
					}
					finally
					{
						if (timeTicketView != null)
						{
							timeTicketView.Dispose();
						}
					}
				}
				else
				{
					ZenvatoWindowManager.LaunchWindow(DialogID.maintTimeTicketEntry, theParameters);
				}
			}
			catch (Exception theException)
			{
				HandleManagedException(theException);
			}
			Cursor.Current = Cursors.Default;
			return;
		}
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}

	/// <summary>
	/// Expense ticket twin of ShowTimeTicketEntry: the argument packing is the same, but it opens the expense ticket
	/// entry window instead.
	/// </summary>
	internal unsafe static void ShowExpenseTicketEntry(sbyte* ID, [MarshalAs(UnmanagedType.U1)] bool modal, CManagedView.IDParameterType eWhatTypeIs)
	{
		if (0 < (int)CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.atServiceJobTicketEntry))
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				string text = new string(ID);
				object[] theParameters = null;
				// The tags and the null-parameter cases here match ShowTimeTicketEntry exactly.
				switch (eWhatTypeIs)
				{
				case CManagedView.IDParameterType.Ticket:
					if (!string.IsNullOrEmpty(text))
					{
						theParameters = new object[]
						{
							text,
							0
						};
					}
					break;
				case CManagedView.IDParameterType.Invoice:
					if (!string.IsNullOrEmpty(text))
					{
						theParameters = new object[]
						{
							text,
							1
						};
					}
					break;
				case CManagedView.IDParameterType.LClaim:
					if (!string.IsNullOrEmpty(text))
					{
						theParameters = new object[]
						{
							new Guid(text)
						};
					}
					break;
				case CManagedView.IDParameterType.Payment:
					if (!string.IsNullOrEmpty(text))
					{
						theParameters = new object[]
						{
							text,
							3
						};
					}
					break;
				case CManagedView.IDParameterType.PaymentBatch:
					if (!string.IsNullOrEmpty(text))
					{
						theParameters = new object[]
						{
							text,
							4
						};
					}
					break;
				}
				if (modal)
				{
					ExpenseTicketView expenseTicketView = null;
					try
					{
						// As with time tickets, the modal view is disposed without any value being
						// written back to ID.
						expenseTicketView = (ZenvatoWindowManager.LaunchWindowModal(DialogID.maintExpenseTicketEntry, theParameters) as ExpenseTicketView);
					}
					finally
					{
						if (expenseTicketView != null)
						{
							expenseTicketView.Dispose();
						}
					}
				}
				else
				{
					ZenvatoWindowManager.LaunchWindow(DialogID.maintExpenseTicketEntry, theParameters);
				}
			}
			catch (Exception theException)
			{
				HandleManagedException(theException);
			}
			Cursor.Current = Cursors.Default;
			return;
		}
		// Denied users get message 6595, and the cursor is left unchanged on this path.
		ShowMessageDialog(6595, (int)MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
	}
}
