/*
 * Exposes a window's split row and frozen-pane flag, reached through IXLApplication.ActiveWindow.
 */
using System;

namespace Sage.Zenvato.Common.Excel
{
    public interface IXLWindow : IDisposable
    {
        int SplitRow { get; set; }
        bool FreezePanes { get; set; }
    }
}
