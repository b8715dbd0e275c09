using System;
using System.Drawing;
using Sage.Zenvato.Common.Excel;

namespace Sage.Zenvato.ExcelWrapper
{
  //#region Class Definition

  /// <summary>
  /// Wrapper class to represent an Excel Font
  /// </summary>
  public class FontV9 : RcwObjectWrapperBase<Interop.Microsoft.Excel.Font>, IXLFont, IDisposable
  {
    //#region Internal Construction

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="oFont"></param>
    internal FontV9(Interop.Microsoft.Excel.Font oFont)
      : base(oFont)
    { }

    //#endregion Internal Construction

    //#region IXLFont Members

    /// <summary>
    /// Get or set the font name
    /// </summary>
    public string Name
    {
      get
      {
        // Name comes back as an object from the dispatch interface, so ToString turns it into a
        // string. A null name throws here.
        return m_oRCW.Name.ToString();
      }
      set
      {
        m_oRCW.Name = value;
      }
    }
    /// <summary>
    /// Get or set the Bold state
    /// </summary>
    public bool Bold
    {
      get
      {
        return (bool)m_oRCW.Bold;
      }
      set
      {
        m_oRCW.Bold = value;
      }
    }

    /// <summary>
    /// Get or set the Italic state
    /// </summary>
    public bool Italic
    {
      get
      {
        return (bool)m_oRCW.Italic;
      }
      set
      {
        m_oRCW.Italic = value;
      }
    }

    /// <summary>
    /// Get or set the Underline state
    /// </summary>
    public bool Underline
    {
      get
      {
        return (bool)m_oRCW.Underline;
      }
      set
      {
        m_oRCW.Underline = value;
      }
    }

    /// <summary>
    /// Get or set the Strikethrough state
    /// </summary>
    public bool Strikethrough
    {
      get
      {
        return (bool)m_oRCW.Strikethrough;
      }
      set
      {
        m_oRCW.Strikethrough = value;
      }
    }

    /// <summary>
    /// Get or set the Size
    /// </summary>
    public double Size
    {
      get
      {
        // Size arrives boxed in whatever numeric type Excel returns, so it is round-tripped
        // through text rather than unboxed. Parse uses the current culture, which matches the
        // ToString beside it.
        return double.Parse( m_oRCW.Size.ToString() );
      }
      set
      {
        m_oRCW.Size = value;
      }
    }

    /// <summary>
    /// Get or set the Color
    /// </summary>
    public Color Color
    {
      get
      {
        // Excel stores color as an OLE integer, and the dynamic cast unboxes it. For example, 255
        // maps to pure red.
        return ColorTranslator.FromOle( (int)(dynamic)m_oRCW.Color );
      }
      set
      {
        // ToOle gives the OLE integer Excel expects, so a named color becomes its RGB value.
        m_oRCW.Color = ColorTranslator.ToOle( value );
      }
    }

    //#region Public Helper Functions

    /// <summary>
    /// A public helper function to provide a simple
    /// makeshift replacement functionality to copying
    /// a font interface in Excel VB
    /// </summary>
    /// <param name="srcFont">a System.Drawing.Font to copy the settings from</param>
    public void CopyFont( Font srcFont )
    {
      // Each setter is a separate COM call. A failure partway leaves the earlier properties
      // already changed on the Excel font.
      this.Name = srcFont.Name;
      this.Size = srcFont.Size;
      this.Bold = srcFont.Bold;
      this.Italic = srcFont.Italic;
      this.Strikethrough = srcFont.Strikeout;
      this.Underline = srcFont.Underline;
    }
    //#endregion Public Helper Functions
  }
  //#endregion Class Definition
}
