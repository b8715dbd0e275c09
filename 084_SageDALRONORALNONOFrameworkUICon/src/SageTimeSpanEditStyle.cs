using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{ 
  /// <summary>
  /// Represents a class used to hold properties associated with the SageTimeSpanEdit.
  /// Inherits from SageParsedTextBoxStyle.
  /// </summary>
  public class SageTimeSpanEditStyle : SageParsedTextBoxStyle<TimeSpan>, ISageTimeSpanEdit
  {
    TimeSpan? m_minValue;
    TimeSpan? m_maxValue;    
   /// <summary>
    /// Initializes an instance of the SageTimeSpanEditStyle class.
    /// </summary>
    public SageTimeSpanEditStyle() 
    {
      // Restore is added to the inherited Flash and Beep flags, so a rejected time span also
      // brings back the previous value.
      this.ControlValidationMode |= Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Restore;
    }

    #region Style Properties
    /// <summary>
    /// Gets/Sets the minimum value acceptable for this control.
    /// </summary>
    /// <exception cref="ArgumentException">
    /// The value assigned is greater then the MaxValue value
    /// </exception>
    public TimeSpan? MinValue 
    {
      get {return m_minValue;}
      set 
      {
        // Null clears the lower bound and is never checked against MaxValue.
        if (value != null)
        {
          // MinValue may equal MaxValue; only a minimum strictly above the maximum is rejected,
          // and the old value is kept when it throws.
          if ((MaxValue != null) && (value > MaxValue))
            throw new ArgumentException("The value assigned is greater than the MaxValue value");
        }
        m_minValue = value;
      }    
    }

    /// <summary>
    /// Gets/Sets the maximum value acceptable for this control.
    /// </summary>
    /// <exception cref="ArgumentException">
    /// The value assigned is less then the MinValue value
    /// </exception>
    public TimeSpan? MaxValue 
    {
      get {return m_maxValue;}
      set 
      {
        if (value != null)
        {
          // Set the bounds in an order that never crosses them; lowering both below the current
          // minimum means setting MinValue first.
          if ((MinValue != null) && (value < MinValue))
            throw new ArgumentException("The value assigned is less than the MinValue value");
        }
        m_maxValue = value;
      }    
    }
	  /// <summary>
    /// Gets the output format specifier of the control.
    /// </summary>
    public override string DisplayFormatSpecifier
    {
      get 
      {
        // Null and empty both fall back to the default, so a custom format cannot be set to blank.
        if (string.IsNullOrEmpty(this.CustomDisplayFormat))
          return "h:mm";
        else
          return this.CustomDisplayFormat;
      }
    }

    /// <summary>
    /// Gets the input format specifier of the control.
    /// </summary>
    public override string EditFormatSpecifier
    {
      get 
      {
        if (string.IsNullOrEmpty(this.CustomEditFormat))
          return "h:mm";
        else
          return this.CustomEditFormat;
      }
    }
	#endregion
  }
}
