/*
 * Wraps COM Excel objects (application, windows, workbooks, worksheets, ranges) behind the IXL
 * interfaces so callers never touch the interop types directly. ApplicationV9 attaches to a
 * running Excel or starts one, and each navigation property builds a fresh wrapper around the
 * child COM object it returns, so data flows from Application through Workbooks, Workbook,
 * Worksheets and Worksheet down to RangeV9. Optional COM parameters are filled with Missing.Value
 * so Excel applies its own defaults.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Sage.Zenvato.Common.Excel;

namespace Sage.Zenvato.ExcelWrapper
{
    public class ApplicationV9 : RcwObjectWrapperBase<Sage.Zenvato.Interop.Microsoft.Excel.Application>,
        IXLApplication
    {
        public ApplicationV9()
            : this(false)
        {
        }

        /// <summary>
        /// Set only when the constructor had to create the Excel process itself; IsNewInstance
        /// exposes it.
        /// </summary>
        protected bool m_newInstance;

        /// <summary>
        /// Unless startNewExcelInstance is true, reuses a running Excel if one is registered;
        /// otherwise, or if lookup fails, creates a new COM object from the fixed class id and
        /// records that it did so.
        /// </summary>
        public ApplicationV9(bool startNewExcelInstance)
        {
            Sage.Zenvato.Interop.Microsoft.Excel.Application oExcelAppEx = null;
            m_newInstance = false;

            // Start Excel and get Application object.
            if (!startNewExcelInstance)
            {
                // GetActiveObject throws a COMException when nothing is registered under the name,
                // so the error is swallowed and oExcelAppEx stays null to trigger creation below.
                try
                {
                    oExcelAppEx = (Sage.Zenvato.Interop.Microsoft.Excel.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("EXCEL.Application");
                }
                catch (COMException)
                {
                }
            }

            if (null == oExcelAppEx)
            {
                oExcelAppEx =
                    (Sage.Zenvato.Interop.Microsoft.Excel.Application)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                m_newInstance = true;
            }
            // Stores the object in the base wrapper's field directly, since this constructor
            // chains to the parameterless base constructor.
            m_oRCW = oExcelAppEx;
        }

        /// <summary>
        /// Wraps an existing Application object, so it is never treated as a newly started
        /// instance, even if that process was originally created by another ApplicationV9.
        /// </summary>
        public ApplicationV9(Sage.Zenvato.Interop.Microsoft.Excel.Application oApp)
            : base(oApp)
        {
            m_newInstance = false;
        }


        /// <summary>
        /// Adds no behaviour; release of the wrapped object is left entirely to the base class.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            // Let the base class do the work
            base.Dispose(bDisposing);
        }

        #region IXLApplication Members

        public bool IsNewInstance { get { return m_newInstance; } }
        public bool Visible { get { return m_oRCW.Visible; } set { m_oRCW.Visible = value; } }
        /// <summary>
        /// Each read builds a new wrapper around whatever window Excel reports as active at that
        /// moment.
        /// </summary>
        public IXLWindow ActiveWindow { get { return new WindowV9(m_oRCW.ActiveWindow); } }
        /// <summary>
        /// Each read returns a new WorkbooksV9 over the live collection.
        /// </summary>
        public IXLWorkbooks Workbooks { get { return new WorkbooksV9(m_oRCW.Workbooks); } }
        public bool DisplayAlerts { get { return m_oRCW.DisplayAlerts; } set { m_oRCW.DisplayAlerts = value; } }

        public void Quit()
        {
            m_oRCW.Quit();
        }

        public bool UserControl { get { return m_oRCW.UserControl; } set { m_oRCW.UserControl = value; } }
        public int SheetsInNewWorkbook { get { return m_oRCW.SheetsInNewWorkbook; } set { m_oRCW.SheetsInNewWorkbook = value; } }

        #endregion
    }

    public class WindowV9 : RcwObjectWrapperBase<Sage.Zenvato.Interop.Microsoft.Excel.Window>,
        IXLWindow
    {
        public WindowV9(Sage.Zenvato.Interop.Microsoft.Excel.Window oWindow)
            : base(oWindow)
        {
        }

        #region IXLWindow Members

        public int SplitRow { get { return m_oRCW.SplitRow; } set { m_oRCW.SplitRow = value; } }
        public bool FreezePanes { get { return m_oRCW.FreezePanes; } set { m_oRCW.FreezePanes = value; } }

        #endregion
    }

    public class WorkbooksV9 : ExcelV9CollectionBase<Sage.Zenvato.Interop.Microsoft.Excel.Workbooks, IXLWorkbook, WorkbookV9>,
        IXLWorkbooks
    {
        internal WorkbooksV9(Sage.Zenvato.Interop.Microsoft.Excel.Workbooks oWorkbooks)
            : base(oWorkbooks)
        {
        }


        #region IXLWorkbooks Members

        /// <summary>
        /// Missing.Value lets Excel choose the template for the new workbook.
        /// </summary>
        public IXLWorkbook Add()
        {
            return new WorkbookV9(m_oRCW.Add(Missing.Value));
        }

        /// <summary>
        /// Returns the already open workbook if one matches fileName after normalisation, so a file
        /// is not opened twice; only when none matches is it opened through Excel.
        /// </summary>
        public IXLWorkbook Open(string fileName)
        {
            Sage.Zenvato.Interop.Microsoft.Excel.Workbook oWorkbook = null;

            string lookForFile = GetNormalizeFilePath(fileName);

            // Normalises each open workbook's FullName the same way so the comparison ignores case
            // and slash direction.
            foreach (Sage.Zenvato.Interop.Microsoft.Excel.Workbook wb in m_oRCW)
            {
                if (GetNormalizeFilePath(wb.FullName) == lookForFile)
                {
                    oWorkbook = wb;
                    break;
                }
            }

            // Every optional argument is omitted except the third, passed as false, and the tenth,
            // passed as true.
            if (null == oWorkbook)
                oWorkbook = m_oRCW.Open(fileName, Missing.Value, false, Missing.Value, Missing.Value,
                                        Missing.Value, Missing.Value, Missing.Value, Missing.Value, true, Missing.Value,
                                        Missing.Value, Missing.Value);

            return new WorkbookV9(oWorkbook);
        }

        #endregion

        #region IXLWorkbooks Members


        public void Close()
        {
            m_oRCW.Close();
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Turns backslashes into forward slashes and lower-cases the result, so for example
        /// C:\Data\Book.xls becomes c:/data/book.xls; a null path throws because Replace is called
        /// on it.
        /// </summary>
        public static string GetNormalizeFilePath(string path)
        {
            return path.Replace(@"\", "/").ToLower();
        }
        #endregion
    }

    public class WorkbookV9 : RcwObjectWrapperBase<Sage.Zenvato.Interop.Microsoft.Excel.Workbook>,
        IXLWorkbook
    {
        internal WorkbookV9(Sage.Zenvato.Interop.Microsoft.Excel.Workbook oWorkbook)
            : base(oWorkbook)
        {
        }

        #region IXLWorkbook Members

        public IXLWorksheets Worksheets
        {
            get { return new WorksheetsV9(m_oRCW.Worksheets); }
        }

        /// <summary>
        /// Casts Excel's numeric format code straight to XLFileFormat, so the two enumerations must
        /// share values.
        /// </summary>
        public XLFileFormat FileFormat
        {
            get { return (XLFileFormat)m_oRCW.FileFormat; }
        }

        public bool ProtectWindows
        {
            get { return m_oRCW.ProtectWindows; }
        }

        public bool ProtectStructure
        {
            get { return m_oRCW.ProtectStructure; }
        }

        /// <summary>
        /// Saves under a new path in shared access mode, leaving every other option at Excel's
        /// default.
        /// </summary>
        public void SaveAs(string filePath)
        {
            m_oRCW.SaveAs(filePath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Sage.Zenvato.Interop.Microsoft.Excel.XlSaveAsAccessMode.xlShared, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
        }

        /// <summary>
        /// Missing.Value leaves the file name and routing options to Excel.
        /// </summary>
        public void Close(bool saveChanges)
        {
            m_oRCW.Close(saveChanges, Missing.Value, Missing.Value);
        }



        #endregion
    }

    public class WorksheetsV9 : ExcelV9CollectionBase<Sage.Zenvato.Interop.Microsoft.Excel.Sheets, IXLWorksheet, WorksheetV9>,
        IXLWorksheets
    {
        internal WorksheetsV9(Sage.Zenvato.Interop.Microsoft.Excel.Sheets oWorksheets)
            : base(oWorksheets)
        {
        }

        #region IXLWorksheets Members

        /// <summary>
        /// When before is given it wins and after is ignored; with neither, both stay Missing.Value
        /// and Excel uses its default position. The arguments must be WorksheetV9 instances so
        /// their COM object can be passed back to Excel.
        /// </summary>
        public IXLWorksheet Add(IXLWorksheet before, IXLWorksheet after, int count)
        {
            object oBefore = Missing.Value;
            object oAfter = Missing.Value;

            if (null != before)
                oBefore = (before as WorksheetV9).RcwObject;
            else if (null != after)
                oAfter = (after as WorksheetV9).RcwObject;

            // Excel returns the new sheet as a plain object, so it is cast to Worksheet before
            // wrapping.
            return new WorksheetV9((Sage.Zenvato.Interop.Microsoft.Excel.Worksheet)m_oRCW.Add(oBefore, oAfter, count, Missing.Value));
        }

        public void Delete()
        {
            m_oRCW.Delete();
        }

        #endregion
    }

    public partial class WorksheetV9 : RcwObjectWrapperBase<Sage.Zenvato.Interop.Microsoft.Excel.Worksheet>,
        IXLWorksheet
    {
        public WorksheetV9(Sage.Zenvato.Interop.Microsoft.Excel.Worksheet oWorksheet)
            : base(oWorksheet)
        {
        }

        #region IXLWorksheet Members

        /// <summary>
        /// Wraps the owning Application through the existing-object constructor, so IsNewInstance
        /// on the result is always false.
        /// </summary>
        public IXLApplication Application
        {
            get { return new ApplicationV9(m_oRCW.Application); }
        }

        public string Name
        {
            // ToString turns the COM-returned value into a .NET string.
            get { return m_oRCW.Name.ToString(); }
            set { m_oRCW.Name = value; }
        }

        public IXLRange Cells
        {
            get { return new RangeV9(m_oRCW.Cells); }
        }

        public IXLPageSetup PageSetup
        {
            get { return new PageSetupV9(m_oRCW.PageSetup); }
        }


        /// <summary>
        /// Converts one-based indices to zero-based before building the address, so (1, 1) is
        /// passed on as (0, 0).
        /// </summary>
        public string GetCellAddr(int row, int column)
        {
            row--;
            column--;

            return GetZeroBasedCellAddr(row, column);
        }

        /// <summary>
        /// Delegates address formatting to ExcelHelpers, which takes zero-based indices.
        /// </summary>
        public string GetZeroBasedCellAddr(int row, int column)
        {
            return ExcelHelpers.GetExcelCellAddrZeroBased(row, column);
        }

        /// <summary>
        /// Builds the address text for the cell and passes it as the row argument to GetRange with
        /// a null column.
        /// </summary>
        public IXLRange GetCell(int row, int column)
        {
            return GetRange(GetCellAddr(row, column), null);
        }

        public IXLRange GetZeroBasedCell(int row, int column)
        {
            return GetRange(GetZeroBasedCellAddr(row, column), null);
        }


        public void Activate()
        {
            m_oRCW.Activate();
        }

        #endregion
    }

    public class RangeV9 : RcwObjectWrapperBase<Sage.Zenvato.Interop.Microsoft.Excel.Range>,
        IXLRange
    {
        internal RangeV9(Sage.Zenvato.Interop.Microsoft.Excel.Range oRange)
            : base(oRange)
        {
        }

        #region IXLRange Members

        /// <summary>
        /// Looks up the cell relative to this range through COM's default indexer and reads or
        /// writes its Value.
        /// </summary>
        public object this[int rowIndex, int columnIndex]
        {
            get { return GetRange(rowIndex, columnIndex).Value; }
            set { SetRange(rowIndex, columnIndex, value); }
        }

        /// <summary>
        /// Same as the integer indexer, but lets the row be passed as text, which COM accepts
        /// because the indices travel as objects.
        /// </summary>
        public object this[string rowIndex, int columnIndex]
        {
            get { return GetRange(rowIndex, columnIndex).Value; }
            set { SetRange(rowIndex, columnIndex, value); }
        }


        public object Value
        {
            get { return m_oRCW.Value; }
            set { m_oRCW.Value = value; }
        }

        /// <summary>
        /// Value2 is the raw COM value, as opposed to Value.
        /// </summary>
        public object Value2
        {
            get { return m_oRCW.Value2; }
            set { m_oRCW.Value2 = value; }
        }

        public IXLFont Font
        {
            get { return new FontV9(m_oRCW.Font); }
        }

        public string NumberFormat
        {
            get { return m_oRCW.NumberFormat.ToString(); }
            set { m_oRCW.NumberFormat = value; }
        }

        public IXLRange EntireColumn()
        {
            return new RangeV9(m_oRCW.EntireColumn);
        }

        /// <summary>
        /// The COM property comes back as an object, so it is converted through its string form
        /// with Double.Parse.
        /// </summary>
        public double ColumnWidth
        {
            get { return Double.Parse(m_oRCW.ColumnWidth.ToString()); }
            set { m_oRCW.ColumnWidth = value; }
        }

        public double Width
        {
            get { return Double.Parse(m_oRCW.Width.ToString()); }
        }

        /// <summary>
        /// Casts Excel's alignment code straight to XLConstants, so the two must agree numerically;
        /// the setter hands the enum value to COM as is.
        /// </summary>
        public XLConstants HorizontalAlignment
        {
            get { return (XLConstants)m_oRCW.HorizontalAlignment; }
            set { m_oRCW.HorizontalAlignment = value; }
        }

        public XLConstants VerticalAlignment
        {
            get { return (XLConstants)m_oRCW.VerticalAlignment; }
            set { m_oRCW.VerticalAlignment = value; }
        }

        public string Name
        {
            get { return m_oRCW.Name.ToString(); }
            set { m_oRCW.Name = value; }
        }

        public void AddComment(string comment)
        {
            m_oRCW.AddComment(comment);
        }

        public void AutoFit()
        {
            m_oRCW.AutoFit();
        }

        #endregion

        /// <summary>
        /// Boxes both indices so either numbers or text can be passed to the COM indexer, which
        /// yields an object that is cast back to Range.
        /// </summary>
        protected Sage.Zenvato.Interop.Microsoft.Excel.Range GetRange(object rowIndex, object columnIndex)
        {
            return (Sage.Zenvato.Interop.Microsoft.Excel.Range)m_oRCW[rowIndex, columnIndex];
        }

        /// <summary>
        /// Assigns directly through the COM indexer, so Excel decides how the value is stored in
        /// the addressed cell.
        /// </summary>
        protected void SetRange(object rowIndex, object columnIndex, object value)
        {
            m_oRCW[rowIndex, columnIndex] = value;
        }
    }
}
