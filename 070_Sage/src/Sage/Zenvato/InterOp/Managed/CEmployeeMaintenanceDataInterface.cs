using System;

namespace Sage.Zenvato.InterOp.Managed
{
	/// <summary>
	/// The employee window's calls into the native application: its beginning balances and raise
	/// history windows for an employee (by record number), and whether a payroll field adds to or
	/// deducts from a calculated adjusted gross for the employee's filing statuses and tax places.
	/// </summary>
	public class CEmployeeMaintenanceDataInterface
	{
		public static unsafe void LaunchEmployeeBeginningBalances(IntPtr handle, int recordNumber)
		{
			Module1.CallLaunchEmployeeBeginningBalances((HWND__*)handle.ToPointer(), recordNumber);
		}

		public static unsafe void LaunchEmployeeRaiseHistory(IntPtr handle, int recordNumber)
		{
			Module1.CallLaunchEmployeeRaiseHistory((HWND__*)handle.ToPointer(), recordNumber);
		}

		public static unsafe bool IsCAGCalcFieldAdd(int fieldIndex, uint fedFilingStatus, uint stateFilingStatus, uint localFilingStatus, string taxState, string taxLocality)
		{
			ATL.fg* state = Module1.NewString(taxState);
			ATL.fg* locality = Module1.NewString(taxLocality);
			try
			{
				return Module1.CallIsCAGCalcFieldAdd(fieldIndex, fedFilingStatus, stateFilingStatus, localFilingStatus, state, locality);
			}
			finally
			{
				Module1.FreeString(locality);
				Module1.FreeString(state);
			}
		}

		public static unsafe bool IsCAGCalcFieldDeduction(int fieldIndex, uint fedFilingStatus, uint stateFilingStatus, uint localFilingStatus, string taxState, string taxLocality)
		{
			ATL.fg* state = Module1.NewString(taxState);
			ATL.fg* locality = Module1.NewString(taxLocality);
			try
			{
				return Module1.CallIsCAGCalcFieldDeduction(fieldIndex, fedFilingStatus, stateFilingStatus, localFilingStatus, state, locality);
			}
			finally
			{
				Module1.FreeString(locality);
				Module1.FreeString(state);
			}
		}
	}
}
