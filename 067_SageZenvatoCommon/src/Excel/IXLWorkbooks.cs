/*
 * The workbook collection from IXLApplication.Workbooks, indexed by position or by name, and able
 * to add, open and close workbooks.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Sage.Zenvato.Common.Excel
{
    public interface IXLWorkbooks : IDisposable
    {
        int Count { get; }
        IXLWorkbook this[int index]
        {
            get;
        }
        IXLWorkbook this[string index]
        {
            get;
        }
        /// <summary>
        /// A non-generic IEnumerator yields object, so a foreach loop must cast each item to
        /// IXLWorkbook.
        /// </summary>
        IEnumerator GetEnumerator();
        IXLWorkbook Add();
        IXLWorkbook Open(string fileName);
        void Close();
    }
}
