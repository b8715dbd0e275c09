/*
 * Describes how a worksheet is laid out for printing: orientation, margins, zoom, printed headings
 * and gridlines, and header and footer text. It is reached through IXLWorksheet.PageSetup.
 */
using System;

namespace Sage.Zenvato.Common.Excel
{
    public enum XLPageOrientation
    {
        /// <summary>
        /// The values 1 and 2 match Excel's own orientation numbers, so do not renumber them.
        /// </summary>
        xlPortrait = 1,
        xlLandscape = 2,
    }

    public interface IXLPageSetup : IDisposable
    {
        XLPageOrientation Orientation { get; set; }
        double HeaderMargin { get; set; }
        double TopMargin { get; set; }
        double FooterMargin { get; set; }
        double BottomMargin { get; set; }
        double LeftMargin { get; set; }
        double RightMargin { get; set; }
        int Zoom { get; set; }
        bool PrintHeadings { get; set; }
        bool PrintGridlines { get; set; }
        string CenterHeader { get; set; }
        string LeftHeader { get; set; }
        string RightHeader { get; set; }
        string CenterFooter { get; set; }
    }
}
