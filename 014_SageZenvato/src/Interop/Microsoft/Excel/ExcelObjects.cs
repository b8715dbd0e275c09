using System.Collections;
using System.Runtime.InteropServices;

// The spreadsheet application's objects that the V9 wrappers reach. Each is an IDispatch interface
// with only the members the wrappers call; members without a DispId are bound by name
// (IDispatch::GetIDsOfNames), and enumeration goes through DISPID_NEWENUM (-4).
namespace Sage.Zenvato.Interop.Microsoft.Excel
{
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Sage.Zenvato.Interop.Microsoft.Excel.XlFileFormat")]
    public enum XlFileFormat
    {
    }

    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        bool Visible { get; set; }
        Window ActiveWindow { get; }
        Workbooks Workbooks { get; }
        bool DisplayAlerts { get; set; }
        void Quit();
        bool UserControl { get; set; }
        int SheetsInNewWorkbook { get; set; }
    }

    [ComImport, Guid("00020893-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Window
    {
        int SplitRow { get; set; }
        bool FreezePanes { get; set; }
    }

    [ComImport, Guid("000208DB-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbooks : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
        [DispId(-4)]
        new IEnumerator GetEnumerator();
        Workbook Add(object Template);
        Workbook Open(object Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru);
        void Close();
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbook : _Workbook
    {
    }

    [ComImport, Guid("000208D7-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Sheets : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
        [DispId(-4)]
        new IEnumerator GetEnumerator();
        object Add(object Before, object After, object Count, object Type);
        void Delete();
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Worksheet
    {
        Application Application { get; }
        string Name { get; set; }
        Range Cells { get; }
        PageSetup PageSetup { get; }
        void Activate();
    }

    [ComImport, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        object this[object RowIndex, object ColumnIndex] { get; set; }
        object Value { get; set; }
        object Value2 { get; set; }
        Font Font { get; }
        object NumberFormat { get; set; }
        Range EntireColumn { get; }
        object ColumnWidth { get; set; }
        object Width { get; }
        object HorizontalAlignment { get; set; }
        object VerticalAlignment { get; set; }
        object Name { get; set; }
        object AddComment(object Text);
        object AutoFit();
    }

    [ComImport, Guid("000208B4-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PageSetup
    {
        XlPageOrientation Orientation { get; set; }
        double HeaderMargin { get; set; }
        double TopMargin { get; set; }
        double FooterMargin { get; set; }
        double BottomMargin { get; set; }
        double LeftMargin { get; set; }
        double RightMargin { get; set; }
        object Zoom { get; set; }
        bool PrintHeadings { get; set; }
        bool PrintGridlines { get; set; }
        string CenterHeader { get; set; }
        string LeftHeader { get; set; }
        string RightHeader { get; set; }
        string CenterFooter { get; set; }
    }
}
