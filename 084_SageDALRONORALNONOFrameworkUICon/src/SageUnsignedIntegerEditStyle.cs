using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// Represents a class used to hold properties associated with the SageUnsignedIntegerEdit.
  /// Inherits from SageNumericEditStyle.
  /// </summary>
  public class SageUnsignedIntegerEditStyle<T> : SageNumericEditStyle<T>, ISageIntegerEdit where T : struct, IComparable<T>
  {
    /// <summary>
    /// Both modes start at the enum's default member until set.
    /// </summary>
    private IntegerFormatMode m_displayFormatMode;
    private IntegerFormatMode m_editFormatMode;
   
    #region Style Properties
    /// <summary>
    /// Gets/Sets the display format mode of the control.
    /// </summary>
    public IntegerFormatMode DisplayFormatMode 
    {
      get {return m_displayFormatMode;}
      set {m_displayFormatMode = value;}    
    }

    /// <summary>
    /// Gets/Sets the edit format mode of the control.
    /// </summary>
    public IntegerFormatMode EditFormatMode 
    {
      get {return m_editFormatMode;}
      set {m_editFormatMode = value;}    
    }

    /// <summary>
    /// Gets the output format specifier of the control.
    /// </summary>
    public override string DisplayFormatSpecifier
    {
      get 
      {
        // Any mode other than the three listed leaves this null, and the parser then formats with
        // a null specifier.
        string result = null;
        switch ( DisplayFormatMode )
        {
          case IntegerFormatMode.Unformatted:
            // F0 gives digits with no group separators, e.g. 12345 shows as "12345"; N0 shows
            // "12,345" under a culture that groups with commas.
            result = "F0";
            break;
          case IntegerFormatMode.Numeric:
            result = "N0";
            break;
          case IntegerFormatMode.Custom:
            // Custom mode can return null or empty if no custom format was set.
            result = CustomDisplayFormat;
            break;
        }
        return result; 
      }
    }

    /// <summary>
    /// Gets the input format specifier of the control.
    /// </summary>
    public override string EditFormatSpecifier
    {
      get 
      {
        string result = null;
        switch ( EditFormatMode )
        {
          case IntegerFormatMode.Unformatted:
            result = "F0";
            break;
          case IntegerFormatMode.Numeric:
            result = "N0";
            break;
          case IntegerFormatMode.Custom:
            result = CustomEditFormat;
            break;
        }
        return result; 
      }
    }
    #endregion

    #region Constructors
    public SageUnsignedIntegerEditStyle()
    {
    }
    #endregion
  }
}
