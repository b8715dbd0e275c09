using System;

namespace Sage.Zenvato.Common.Excel
{
    /// <summary>
    /// IXLApplication (Excel.Application) represents the Microsoft Office Excel application.
    ///     **If Application object returned by GetActiveObject() method is in use by a 
    ///       user via the UI, then all Excel I/O must be done in the UI thread.
    /// </summary>
    public interface IXLApplication : IDisposable
    {
        void Quit();

        bool IsNewInstance { get; }
        IXLWindow ActiveWindow { get; }
        IXLWorkbooks Workbooks { get; }
        bool Visible { get; set; }
        bool UserControl { get; set; }
        bool DisplayAlerts { get; set; }
        /// <summary>
        /// This is the sheet count each new workbook starts with. Excel accepts 1 to 255, so set it
        /// before Workbooks.Add().
        /// </summary>
        int SheetsInNewWorkbook { get; set; }
    }
}
