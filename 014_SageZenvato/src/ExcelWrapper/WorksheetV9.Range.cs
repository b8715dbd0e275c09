using System.Reflection;
using Sage.Zenvato.Common.Excel;

namespace Sage.Zenvato.ExcelWrapper
{
    public partial class WorksheetV9
    {
        /// <summary>
        /// The range from cell1 to cell2 (cell1 alone when cell2 is null), as the sheet's Range
        /// property gives it.
        /// </summary>
        public IXLRange GetRange(string cell1, string cell2)
        {
            object range = m_oRCW.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, m_oRCW,
                new object[] { cell1, (object)cell2 ?? Missing.Value });
            return new RangeV9((Sage.Zenvato.Interop.Microsoft.Excel.Range)range);
        }
    }
}
