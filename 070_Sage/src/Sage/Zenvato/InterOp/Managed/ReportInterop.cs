/*
 * Static entry points that open, print or email reports and forms by forwarding to
 * Module1.OpenReportInterop. The arguments are in this order: report id, name, output destination,
 * selection type, output source, settings and file name. The enum overload shows this order, so
 * the literal numbers in the other overloads match the ReportSelector enums at those positions.
 * The remaining methods check whether a report exists, check read access to a report area, and
 * force a refresh of recent reports.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InterOp.Managed
{
	public class ReportInterop
	{
		#region Enums

		public enum ReportTypes
		{
			StandardReport,
			FinancialStatement
		}

		#endregion

		#region Constructor

		public ReportInterop()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Destination 36 is Report_Output_Destination.enScreenWithSettings, so rptSettings is
		/// passed along. Selection 2 is RST_InternalReport.
		/// </summary>
		public static void OpenReport(string rptName, ReportInterop.ReportTypes ReportType, string rptSettings)
		{
			// Source 0 is enReport. A ReportType value other than the two listed opens nothing.
			if (ReportType == ReportInterop.ReportTypes.StandardReport)
			{
				Module1.OpenReportInterop(0, rptName, 36, 2, 0, rptSettings, null);
			}
			else if (ReportType == ReportInterop.ReportTypes.FinancialStatement)
			{
				// Same call with source 2, enFinancial.
				Module1.OpenReportInterop(0, rptName, 36, 2, 2, rptSettings, null);
			}
		}

		public static void OpenReport(int nReportId, string rptName, ReportSelector.Report_Selection_Type enSelectionType, ReportSelector.Report_Output_Destination enOutputDest, ReportSelector.Report_Output_Source enOutputSource, string rptSettings)
		{
			// Each enum is cast to its int value. For example, enPrintPreview passes 4 as the
			// destination.
			Module1.OpenReportInterop(nReportId, rptName, (int)enOutputDest, (int)enSelectionType, (int)enOutputSource, rptSettings, null);
		}

		public static void OpenReport(string ReportName, ReportInterop.ReportTypes ReportType)
		{
			if (ReportType == ReportInterop.ReportTypes.StandardReport)
			{
				// Destination 5 is enScreenDirect. No settings and no file are passed.
				Module1.OpenReportInterop(0, ReportName, 5, 2, 0, null, null);
			}
			else if (ReportType == ReportInterop.ReportTypes.FinancialStatement)
			{
				Module1.OpenReportInterop(0, ReportName, 5, 2, 2, null, null);
			}
		}

		public static void OpenReport(string ReportName)
		{
			// Defaults to a standard report, so this call is the same as passing
			// ReportTypes.StandardReport.
			ReportInterop.OpenReport(ReportName, ReportInterop.ReportTypes.StandardReport);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool DoesReportExist(int nReportId, string rptName, ReportSelector.Report_Selection_Type enSelectionType, ReportSelector.Report_Output_Source enOutputSource, string lpFileName)
		{
			return Module1.DoesReportExistInterop(nReportId, rptName, (int)enSelectionType, (int)enOutputSource, lpFileName);
		}

		#region Forms-specific methods

		public static void OpenForm(string FileName, string FormName, int enReportOutputDestination)
		{
			// Source 1 is enForm. The form's file goes in the last argument, and the report id
			// stays 0.
			Module1.OpenReportInterop(0, FormName, enReportOutputDestination, 2, 1, null, FileName);
		}

		public static void OpenForm(string FileName, string FormName)
		{
			Module1.OpenReportInterop(0, FormName, 5, 2, 1, null, FileName);
		}

		public static void PrintForm(string FileName, string FormName)
		{
			// Destination 7 is enPrinterDirect.
			Module1.OpenReportInterop(0, FormName, 7, 2, 1, null, FileName);
		}

		public static void EmailForm(string FileName, string FormName)
		{
			// Destination 28 is enEmailRptNoOptions.
			Module1.OpenReportInterop(0, FormName, 28, 2, 1, null, FileName);
		}

		#endregion

		#region Crystal-specific methods

		public static void OpenCrystal(string FileName, string ReportName)
		{
			// Source 5 is the sixth Report_Output_Source entry. The screen destination is 5, as
			// for forms.
			Module1.OpenReportInterop(0, ReportName, 5, 2, 5, null, FileName);
		}

		#endregion

		#region Reports common methods

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool HasAtLeastReadAccessForReportArea(int ReportType)
		{
			return Module1.AtLeastReadAccessForReportArea(ReportType);
		}

		public static void ForceRecentReportRefresh(ReportSelector.Report_Output_Type ReportArea)
		{
			// The area enum is passed as its int value. For example, enGL is 3.
			Module1.ForceRecentReportRefreshInterop((int)ReportArea);
		}

		#endregion

		#endregion
	}
}
