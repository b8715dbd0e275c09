using Sage.Zenvato.ExcelWrapper;
using Xunit;

namespace Sage.Zenvato.ExcelWrapper.Tests
{
    // The spreadsheet application (a COM server) is not to be had here: these follow the wrapper's
    // own logic up to the COM call.
    public class ExcelWrapperTests
    {
        [Fact]
        public void SheetAddressesCountFromOneAndFromZero()
        {
            var sheet = new WorksheetV9(null);
            Assert.Equal("A1", sheet.GetCellAddr(1, 1));
            Assert.Equal("AB3", sheet.GetCellAddr(3, 28));
            Assert.Equal(sheet.GetCellAddr(5, 27), sheet.GetZeroBasedCellAddr(4, 26));
        }

        [Fact]
        public void OpenWorkbookIsFoundBySlashAndCaseFreePath()
        {
            Assert.Equal(WorkbooksV9.GetNormalizeFilePath(@"C:\Reports\Aged.XLS"),
                WorkbooksV9.GetNormalizeFilePath("c:/reports/aged.xls"));
        }
    }
}
