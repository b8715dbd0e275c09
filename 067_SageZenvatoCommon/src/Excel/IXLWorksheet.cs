/*
 * Wraps one worksheet: its name, owning application, cells and page setup, cell addresses and
 * lookup by row and column, and activation.
 */
using System;

namespace Sage.Zenvato.Common.Excel
{
    public enum XLAutoFilterOperator
    {
        xlAnd = 1,
        xlOr = 2,
        xlTop10Items = 3,
        xlBottom10Items = 4,
        xlTop10Percent = 5,
        xlBottom10Percent = 6
    }

    public interface IXLWorksheet : IDisposable
    {
        IXLApplication Application { get; }
        string Name { get; set; }
        IXLRange Cells { get; }
        IXLPageSetup PageSetup { get; }
        /// <summary>
        /// Each lookup comes in a plain form and a ZeroBased form. Callers must use the form that
        /// matches how their row and column numbers were counted.
        /// </summary>
        string GetCellAddr(int row, int col);
        string GetZeroBasedCellAddr(int row, int col);
        IXLRange GetCell(int row, int column);
        IXLRange GetZeroBasedCell(int row, int column);
        IXLRange GetRange(string cell1, string cell2);
        void Activate();
    }
}
