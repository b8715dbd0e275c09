/*
 * Wraps one open workbook: its sheets, file format, window and structure protection flags, and
 * saving or closing it.
 */
using System;

namespace Sage.Zenvato.Common.Excel
{
    /// <summary>
    /// These numbers match Excel's own file format codes and must not change.
    /// </summary>
    public enum XLFileFormat
    {
        xlOpenXMLWorkbook = 51, // Excel 2007-2010 (xlsx)
        xlWorkbookNormal = -4143, // Excel 5.0-97 (implicit)
    }

    public interface IXLWorkbook : IDisposable
    {
        IXLWorksheets Worksheets { get; }
        XLFileFormat FileFormat { get; }
        bool ProtectWindows { get; }
        bool ProtectStructure { get; }
        void SaveAs(string filePath);
        void Close(bool saveChanges);
    }
}
