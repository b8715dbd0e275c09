using System;
using System.Drawing;

namespace Sage.Zenvato.Common.Excel
{
    /// <summary>
    /// The font of a worksheet range (IXLRange.Font), as the Excel wrapper gives it.
    /// </summary>
    public interface IXLFont : IDisposable
    {
        string Name { get; set; }
        bool Bold { get; set; }
        bool Italic { get; set; }
        bool Underline { get; set; }
        bool Strikethrough { get; set; }
        double Size { get; set; }
        Color Color { get; set; }
        void CopyFont(Font srcFont);
    }
}
