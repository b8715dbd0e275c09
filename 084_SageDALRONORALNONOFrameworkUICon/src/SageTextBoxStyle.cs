using System;
using System.Windows.Forms;
using System.Drawing;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  /// <summary>
  /// Holds the prompt, validation and key-press settings for a text box so several controls can
  /// share one style; Clone gives each control its own copy.
  /// </summary>
  public class SageTextBoxStyle : ICloneable, ISageTextBox, IDisposable
  {		
    string m_promptText = string.Empty;
    System.Windows.Forms.HorizontalAlignment m_promptAlignment;
    System.Drawing.Color m_promptColor = SystemColors.GrayText; 
    PromptVisibilityStyle m_promptStyle; 
    /// <summary>
    /// By default an invalid entry both flashes and beeps; derived styles add flags to this rather
    /// than replace it.
    /// </summary>
    ValidationMode m_validationMode = ValidationMode.Flash | ValidationMode.Beep;
    bool m_validateOnKeyPress;

    public SageTextBoxStyle()
    {  
    }

    /// <summary>
    /// Dispose of any resources
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing) 
    {
     }

    /// <summary>
    /// Dispose any resources consumed by this instance.
    /// </summary>
    public void Dispose()
    {
        // Nothing is released here today, so Dispose(true) only gives derived styles a place to
        // free their own resources.
        Dispose(true);
    }
	
    /// <summary>
    /// Gets and sets the text to display when in prompt mode.
    /// </summary>
    public string PromptText
    {
      get
      {
        return m_promptText;
      }
      set
      {
        m_promptText = value;
      }
    }
	
    /// <summary>
    /// Gets and sets the visibility semantics of the Prompt
    /// </summary>
    public PromptVisibilityStyle PromptStyle
    {
      get
      {
        return m_promptStyle;
      }
      set
      {
        m_promptStyle = value;
      }
    }

    /// <summary>
    /// Gets and sets the horizontal alignment of the text when in prompt mode.
    /// </summary>
    public HorizontalAlignment PromptAlign
    {
      get
      {
        return m_promptAlignment;
      }
      set
      {
        m_promptAlignment = value;
      }
    }

    /// <summary>
    /// Gets and sets the foreground color of the control while in prompt mode
    /// </summary>
    public Color PromptColor
    {
     get
     {
        return m_promptColor;
     }
     set
     {
       m_promptColor = value;
    }
  }

    /// <summary>
    /// Gets and sets the style used to validate conditions specific to the control 
    /// </summary>
    public ValidationMode ControlValidationMode 
    {
      get{ return m_validationMode; }
      set{ m_validationMode = value; }
    }

    public bool ValidateOnKeyPress
    {
      get{ return m_validateOnKeyPress;}
      set{m_validateOnKeyPress = value;}
    }

    #region ICloneable Members
    public virtual object Clone()
    {
      // MemberwiseClone copies every field, including those of derived styles, so they need no
      // Clone override unless they hold mutable reference fields.
      return this.MemberwiseClone();
    }
    #endregion
  }
} 
