using System;
using Sage.Zenvato.Common.Excel;

namespace Sage.Zenvato.ExcelWrapper
{
  //#region Class Definition
  /// <summary>
  /// Zenvato Excel wrapper for objects implementing the IXLPageSetup interface
  /// </summary>
  public class PageSetupV9 : RcwObjectWrapperBase<Interop.Microsoft.Excel.PageSetup>, IXLPageSetup, IDisposable
  {
    //#region Internal Construction
    /// <summary>
    /// Constructor to create instances of this wrapper class
    /// wrapping a RCW of the Excel type PageSetup
    /// </summary>
    /// <param name="oPS">a reference to an Excel page setup object to wrap</param>
    internal PageSetupV9( Interop.Microsoft.Excel.PageSetup oPS )
      :base( oPS )
    { }
    //#endregion Internal Construction

    //#region IXLPageSetup Members

    /// <summary>
    /// Get\set the page orientation
    /// </summary>
    public XLPageOrientation Orientation
    {
      get
      {
        // Passed through unchanged, so the enum value must be one Excel accepts for orientation.
        return (XLPageOrientation)m_oRCW.Orientation;
      }
      set
      {
        m_oRCW.Orientation = (Interop.Microsoft.Excel.XlPageOrientation)value;
      }
    }

    /// <summary>
    /// Get\Set the header margin as a double value
    /// in inches
    /// </summary>
    public double HeaderMargin
    {
      // Each margin getter and setter is a direct COM call with no conversion or range check. The
      // value is in whatever unit Excel uses for the property.
      get
      {
        return m_oRCW.HeaderMargin;
      }
      set
      {
        m_oRCW.HeaderMargin = value;
      }
    }

    /// <summary>
    /// Get\Set the top margin as a double value in inches
    /// </summary>
    public double TopMargin
    {
      get
      {
        return m_oRCW.TopMargin;
      }
      set
      {
        m_oRCW.TopMargin = value;
      }
    }

    /// <summary>
    /// Get\Set the footer margin as a double value in inches
    /// </summary>
    public double FooterMargin
    {
      get
      {
        return m_oRCW.FooterMargin;
      }
      set
      {
        m_oRCW.FooterMargin = value;
      }
    }

    /// <summary>
    /// Get\Set the bottom margin as a double value in inches
    /// </summary>
    public double BottomMargin
    {
      get
      {
        return m_oRCW.BottomMargin;
      }
      set
      {
        m_oRCW.BottomMargin = value;
      }
    }

    /// <summary>
    /// Get\Set the left margin as a double value in inches
    /// </summary>
    public double LeftMargin
    {
      get
      {
        return m_oRCW.LeftMargin;
      }
      set
      {
        m_oRCW.LeftMargin = value;
      }
    }

    /// <summary>
    /// Get\Set the right margin as a double value in inches
    /// </summary>
    public double RightMargin
    {
      get
      {
        return m_oRCW.RightMargin;
      }
      set
      {
        m_oRCW.RightMargin = value;
      }
    }

    /// <summary>
    /// Get\Set the print scaling percent, 10 - 400, as an integer value
    /// </summary>
    public int Zoom
    {
      get
      {
        // Zoom can hold False instead of a number when page fitting is in use, and that converts
        // to 0. A numeric value is truncated, so 75.0 becomes 75.
        return (int)Convert.ToDouble( m_oRCW.Zoom );
      }
      set
      {
        // No range check is done here. Excel raises a COM error for values outside 10 to 400.
        m_oRCW.Zoom = value;
      }
    }

    /// <summary>
    /// Get\Set the boolean state of showing the default column\row heading
    /// block when printing
    /// </summary>
    public bool PrintHeadings
    {
      get
      {
        // PrintHeadings and PrintGridlines affect only printed output, not the on-screen view.
        return m_oRCW.PrintHeadings;
      }
      set
      {
        m_oRCW.PrintHeadings = value;
      }
    }

    /// <summary>
    /// Get\Set the boolean state of printing the taskbook cells surrounding gridlines when printing
    /// </summary>
    public bool PrintGridlines
    {
      get
      {
        return m_oRCW.PrintGridlines;
      }
      set
      {
        m_oRCW.PrintGridlines = value;
      }
    }

    /// <summary>
    /// Get\Set the center header text to be printed
    /// </summary>
    public string CenterHeader
    {
      get
      {
        // Header and footer text is passed to Excel as is, so any ampersand format codes in the
        // string are interpreted when printing.
        return m_oRCW.CenterHeader;
      }
      set
      {
        m_oRCW.CenterHeader = value;
      }
    }

    /// <summary>
    /// Get\Set the left header text to be printed
    /// </summary>
    public string LeftHeader
    {
      get
      {
        return m_oRCW.LeftHeader;
      }
      set
      {
        m_oRCW.LeftHeader = value;
      }
    }

    /// <summary>
    /// Get\Set the right header text to be printed
    /// </summary>
    public string RightHeader
    {
      get
      {
        return m_oRCW.RightHeader;
      }
      set
      {
        m_oRCW.RightHeader = value;
      }
    }

    /// <summary>
    /// Get\Set the center footer text to be printed
    /// </summary>
    public string CenterFooter
    {
      get
      {
        return m_oRCW.CenterFooter;
      }
      set
      {
        m_oRCW.CenterFooter = value;
      }
    }
    //#endregion IXLPageSetup Members
  }//end class PageSetupV9
  //#endregion Class Definition
}//end namespace Sage.Zenvato.ExcelWrapper
