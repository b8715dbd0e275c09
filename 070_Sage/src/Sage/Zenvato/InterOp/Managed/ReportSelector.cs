/*
 * Exposes a native report catalog as a managed tree. ReportSelector owns a native array of report
 * areas. Each ReportAreaInfo points at one area by its index and loads that area when it is first
 * needed. Each ReportItemInfo points at one report or folder, inside an area or inside a parent
 * item. Every node holds a reference to its parent, so the selector stays reachable while any node
 * is. Each native call is followed by GC.KeepAlive, which keeps the owner reachable until the call
 * returns. Once the selector is disposed, node pointers into the deleted array must not be used.
 * The nested enums give the integer codes that ReportInterop and the node properties pass to or
 * read from native code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.ComponentModel;

namespace Sage.Zenvato.InterOp.Managed
{
	public partial class ReportSelector : IDisposable
	{

		#region Constructors

		/// <summary>
		/// The array starts as null, so disposing before it is set deletes nothing.
		/// </summary>
		public unsafe ReportSelector(ReportSelector.Init_Type initType)
		{
			this.disposed = false;
			this.m_paReportAreaItems = null;
			this.m_enInitType = initType;
		}

		#endregion

		#region Destructor

		/// <summary>
		/// Takes the full dispose path with disposing set to true.
		/// </summary>
		private void OnDestruct()
		{
			this.DoDispose(true);
		}

		#endregion

		#region Finalize

		/// <summary>
		/// Takes the finalization path with disposing set to false. DoDispose does the same work
		/// for both values.
		/// </summary>
		private void OnFinalize()
		{
			this.DoDispose(false);
		}

		#endregion

		#region Dispose
		
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches pass the flag on unchanged.
			if (disposing)
			{
				this.DoDispose(true);
			}
			else
			{
				this.DoDispose(false);
			}
		}
		

		public void Dispose()
		{
			this.Dispose(true);
			// The native array is already freed at this point, so finalization is suppressed and
			// no second cleanup pass is queued.
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// Frees the native area array once; later calls and the finalizer path find it gone.
		/// </summary>
		private unsafe void DoDispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The disposed flag makes repeated Dispose or finalize calls harmless.
			if (!this.disposed)
			{
				CSelectReportAreaItemArray* items = this.m_paReportAreaItems;
				if (items != null)
				{
					Module1.delete(items);
					// The field is cleared after deletion, so no path deletes the same memory
					// twice.
					this.m_paReportAreaItems = null;
				}
				this.disposed = true;
			}
			// Keeps the selector reachable until the native delete has returned.
			GC.KeepAlive(this);
		}

		#region ReportAreaInfo

		/// <summary>
		/// One area of the parent selector, such as the reports for one module. The area is located
		/// by its index in the parent's native array.
		/// </summary>
		public class ReportAreaInfo
		{
			#region Private member variables

			/// <summary>
			/// Points into the parent's array, so it is valid only while the parent is alive and
			/// not disposed.
			/// </summary>
			private unsafe CSelectReportAreaItem* m_pArea;
			private int m_nIndexInParent;
			/// <summary>
			/// Holding the parent keeps it reachable, and the parent is also needed to load this
			/// area by index.
			/// </summary>
			private ReportSelector m_pReportSelector;

			#endregion

			#region Constructors

			/// <summary>
			/// The area pointer is fetched once here. nAreaIndex must be a valid index into the
			/// parent's array, which must already exist.
			/// </summary>
			public unsafe ReportAreaInfo(ReportSelector pParent, int nAreaIndex)
			{
				this.m_pReportSelector = pParent;
				this.m_nIndexInParent = nAreaIndex;
				this.m_pArea = Module1.GetAreaItem(pParent.m_paReportAreaItems, nAreaIndex);
				GC.KeepAlive(this);
			}

			#endregion

			#region Properties

			public unsafe string Name
			{
				get
				{
					CSelectReportAreaItem* area = this.m_pArea;
					// The native text is copied into a new managed string, so the result stays
					// usable after the selector is disposed.
					string result = new string(Module1.GetAreaName(area));
					GC.KeepAlive(this);
					return result;
				}
			}

			public unsafe int Type
			{
				get
				{
					CSelectReportAreaItem* area = this.m_pArea;
					// The native output type is returned as an int. ReportItemInfo casts this
					// value to Report_Output_Type.
					int result = (int)Module1.GetAreaOutputType(area);
					GC.KeepAlive(this);
					return result;
				}
			}

			#endregion

			#region Methods

			public unsafe int GetChildCount()
			{
				CSelectReportAreaItem* area = this.m_pArea;
				// Loading works on the whole array with this area's index, not on the area
				// pointer. The area is loaded before counting, so the count comes from a loaded
				// area.
				if (Module1.AreaNeedsLoading(area))
				{
					Module1.LoadReportArea(this.m_pReportSelector.m_paReportAreaItems, this.m_nIndexInParent, true);
				}
				CSelectReportAreaItem* loadedArea = this.m_pArea;
				int result = Module1.GetListItemCount(loadedArea);
				GC.KeepAlive(this);
				return result;
			}

			public unsafe ReportItemInfo GetChild(int nIndex)
			{
				CSelectReportAreaItem* area = this.m_pArea;
				// The area is loaded in the same way before indexing, so GetListItem reads a
				// filled list. nIndex should be below GetChildCount().
				if (Module1.AreaNeedsLoading(area))
				{
					Module1.LoadReportArea(this.m_pReportSelector.m_paReportAreaItems, this.m_nIndexInParent, true);
				}
				ReportItemInfo reportItemInfo = new ReportItemInfo(this, nIndex);
				GC.KeepAlive(this);
				return reportItemInfo;
			}

			#endregion

			#region ReportItemInfo

			/// <summary>
			/// One report or folder inside an area or inside another item. Children of folders are
			/// reached through GetChild.
			/// </summary>
			public class ReportItemInfo
			{
				#region Private member variables

				private unsafe CSelectReportListItem* m_pItem;
				/// <summary>
				/// This is the output type of the area at the root of the chain. It is passed down
				/// unchanged to every descendant.
				/// </summary>
				private Report_Output_Type m_ParentAreaType;
				private bool m_bLoaded;
				/// <summary>
				/// Typed as object so that it can hold either a ReportAreaInfo or a parent
				/// ReportItemInfo. Holding it keeps the whole chain back to the selector reachable.
				/// </summary>
				private object m_pParent;

				#endregion

				#region Constructors

				/// <summary>
				/// Child of a folder item. The pointer comes from the parent item's native list,
				/// and the area type is inherited from the parent.
				/// </summary>
				public unsafe ReportItemInfo(ReportItemInfo pParent, Report_Output_Type ParentAreaType, int nIndex)
				{
					this.m_bLoaded = false;
					this.m_pParent = pParent;
					this.m_ParentAreaType = ParentAreaType;
					this.m_pItem = Module1.GetChildItem(pParent.m_pItem, nIndex);
					GC.KeepAlive(this);
				}

				public unsafe ReportItemInfo(ReportAreaInfo pParent, int nIndex)
				{
					this.m_bLoaded = false;
					this.m_pParent = pParent;
					// The area type is read once here and kept for this item and its children.
					this.m_ParentAreaType = (Report_Output_Type)pParent.Type;
					// Reads from the area's list. ReportAreaInfo.GetChild loads the area before
					// calling this constructor.
					this.m_pItem = Module1.GetListItem(pParent.m_pArea, nIndex);
					GC.KeepAlive(this);
				}

				#endregion

				#region Methods

				public unsafe string GetDescription()
				{
					CSelectReportListItem* item = this.m_pItem;
					string result = new string(Module1.GetReportDescription(item));
					GC.KeepAlive(this);
					return result;
				}

				#endregion

				#region Properties

				public unsafe string Title
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						string result = new string(Module1.GetReportTitle(item));
						GC.KeepAlive(this);
						return result;
					}
				}

				public string Description
				{
					get
					{
						return this.GetDescription();
					}
				}

				public unsafe string Path
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						string result = new string(Module1.GetReportPath(item));
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe string DOSName
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						string result = new string(Module1.GetReportDOSName(item));
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe long ReportID
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						// The cast is unchecked, so a native value outside the range of long wraps
						// around instead of throwing.
						long result = unchecked((long)Module1.GetReportId(item));
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe long ViewID
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						long result = unchecked((long)Module1.GetReportViewId(item));
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe long Data
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						long result = unchecked((long)Module1.GetReportData(item));
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe Report_Selection_Type SelectionType
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						Report_Selection_Type result = (Report_Selection_Type)Module1.GetSelectionType(item);
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe Report_Output_Source OutputSource
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						Report_Output_Source result = (Report_Output_Source)Module1.GetOutputSource(item);
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe Report_Output_Destination OutputDest
				{
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						Report_Output_Destination result = (Report_Output_Destination)Module1.GetOutputDestination(item);
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe bool CustomReport
				{
					// The value is marshalled as a one-byte bool at the interop boundary, like the
					// other bool members here.
					[return: MarshalAs(UnmanagedType.U1)]
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						bool result = Module1.IsCustomReport(item);
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe bool Folder
				{
					[return: MarshalAs(UnmanagedType.U1)]
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						bool result = Module1.IsReportFolder(item);
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe bool Printable
				{
					[return: MarshalAs(UnmanagedType.U1)]
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						bool result = Module1.IsPrintableReport(item);
						GC.KeepAlive(this);
						return result;
					}
				}

				public unsafe bool Previewable
				{
					[return: MarshalAs(UnmanagedType.U1)]
					get
					{
						CSelectReportListItem* item = this.m_pItem;
						bool result = Module1.IsPreviewableReport(item);
						GC.KeepAlive(this);
						return result;
					}
				}

				#endregion

				#region Methods

				public unsafe int GetChildCount()
				{
					// This count does not trigger any loading. The item's area was already loaded
					// when the item was created through ReportAreaInfo.GetChild.
					CSelectReportListItem* item = this.m_pItem;
					int result = Module1.GetChildItemCount(item);
					GC.KeepAlive(this);
					return result;
				}

				public ReportItemInfo GetChild(int nIndex)
				{
					// Passes on the root area type. For example, every item below an area of type
					// enGL (3) reports enGL as its OutputType.
					return new ReportItemInfo(this, this.m_ParentAreaType, nIndex);
				}

				#endregion

				#region OutputType Property

				public Report_Output_Type OutputType
				{
					get
					{
						return this.m_ParentAreaType;
					}
				}

				#endregion
			}
			#endregion
		}
		#endregion

		#region Enums

		public enum Init_Type
		{
			enInitReports,
			enInitForms,
			/// <summary>
			/// Equals 2, the number of real init types.
			/// </summary>
			enNumb_Of_Init_Types
		}

		public enum Report_Msgs
		{
			/// <summary>
			/// The value 3039 is fixed; native code uses the same number.
			/// </summary>
			enWM_ReportSelector = 3039
		}

		/// <summary>
		/// Values run from 0 in declaration order. ReportInterop passes 5 (enScreenDirect), 7
		/// (enPrinterDirect), 28 (enEmailRptNoOptions) and 36 (enScreenWithSettings) as literal
		/// numbers.
		/// </summary>
		public enum Report_Output_Destination
		{
			enScreen,
			enPrinter,
			enPrinterFromScreen,
			enDesigner,
			enPrintPreview,
			enScreenDirect,
			enDesignerDirect,
			enPrinterDirect,
			enExportToFile,
			enImportFromFile,
			enScreenFromDesigner,
			enScreenNoDesign,
			enScreenNoOptionsNoDesign,
			enPrinterNoOptions,
			enPrinterNoDesign,
			enConversion,
			enDesignerFromSelector,
			enExcel,
			enExcelNoOptions,
			enExcelDirect,
			enWizard,
			enImportSilent,
			enExportSilent,
			enImportSilentNoFile,
			enExportSilentNoFile,
			enImportCOM,
			enExportCOM,
			enEmailRpt,
			enEmailRptNoOptions,
			enPdf,
			enPdfNoOptions,
			enPrinterFromScreenLastPrinter,
			enMailMergeFile,
			enScreenFromMenuButton,
			enExportXMLSilentToPAW,
			enScreenFromTaskWindow,
			enScreenWithSettings,
			enScreenFromManagedMenuButton,
			enExcelFromScreen,
			enImportFromFileFromWindow,

			// Name that callers in other parts use.
			OutputDest_PrintPreview = enPrintPreview
		}

		public enum Report_Output_Source
		{
			enReport,
			enForm,
			enFinancial,
			enReportGroup,
			enImportExport,
			enCrystal,
			enMSWord,
			enBratalin,
			/// <summary>
			/// Set explicitly to 7, the same value as enBratalin, so the two compare equal.
			/// </summary>
			byMAX_REPORT_OUTPUT_SOURCE = 7,

			// Name that callers in other parts use.
			FromReportView = enReport
		}

		public enum Report_Output_Type
		{
			enAR,
			enAP,
			enPR,
			enGL,
			enFS,
			enIV,
			enJC,
			enBR,
			enEC,
			enTE,
			enSY,
			enRG,
			enAF,
			enCR,
			enMM,
			enDM,
			enFORM_INV,
			enFORM_APC,
			enFORM_PRC,
			enFORM_CCM,
			enFORM_CLB,
			enFORM_STM,
			enFORM_ELB,
			enFORM_PO,
			enFORM_RCPDEP,
			enFORM_SO,
			enFORM_VLB,
			enFORM_WTK,
			enFORM_TAX,
			enFORM_CO,
			enUnused,
			/// <summary>
			/// Comes out as 31, one past enUnused (30), so it equals the number of entries before
			/// it.
			/// </summary>
			byMAX_REPORT_OUTPUT_TYPE
		}

		public enum Report_Selection_Type
		{
			RST_ExternalReport,
			RST_ExternalImportExport,
			RST_InternalReport,
			RST_InternalImportExport,

			// Name that callers in other parts use: a report opened by its name, as ReportInterop does.
			Selection_Report_By_Name = RST_InternalReport
		}

		public enum Report_Subtype
		{
			enFT_ALL,
			enFT_INVOICE,
			enFT_QUOTE,
			enFT_STATEMENT,
			enFT_CUSTOMER_LABELS,
			enFT_COLLECT_LETTER,
			enFT_SO,
			enFT_AP_CHECK,
			enFT_PO,
			enFT_1099,
			enFT_VENDOR_LABELS,
			enFT_PR_CHECK,
			enFT_STATE_QUTR_PR,
			enFT_940,
			enFT_941,
			enFT_W2,
			enFT_W3,
			enFT_EMPLOYEE_LABELS,
			enFT_RECEIPT,
			enFT_DEPOSITSLIP,
			enFT_CUSTOMERCREDITMEMO,
			enFT_WORK_TICKET,
			enMM_CUSTOMERS,
			enMM_EMPLOYEES,
			enMM_VENDORS,
			enFT_1096,
			enFT_PROPOSAL,
			enFT_CHANGEORDER,
			/// <summary>
			/// Comes out as 28, the number of subtypes declared before it.
			/// </summary>
			enNUM_OF_FORM_SUBTYPES
		}

		#endregion

		#region Private member variables

		/// <summary>
		/// Owned by this selector. It is deleted only in DoDispose, and every ReportAreaInfo reads
		/// through it.
		/// </summary>
		private unsafe CSelectReportAreaItemArray* m_paReportAreaItems;
		private bool disposed;
		private Init_Type m_enInitType;

		#endregion

	}		
}
