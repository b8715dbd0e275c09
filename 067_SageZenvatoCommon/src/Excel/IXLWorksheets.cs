/*
 * The sheet collection of a workbook, indexed by position or by name and enumerable. Add takes
 * before and after sheets plus a count.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Sage.Zenvato.Common.Excel
{
    public interface IXLWorksheets : IDisposable
    {
        int Count { get; }
        IXLWorksheet this[int index]
        {
            get;
        }
        IXLWorksheet this[string index]
        {
            get;
        }
        IEnumerator GetEnumerator();
        IXLWorksheet Add(IXLWorksheet before, IXLWorksheet after, int count);
        void Delete();
    }
}
