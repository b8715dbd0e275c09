namespace Sage.Zenvato.BusinessLogic.Collections
{
  /// <summary>
  /// Represents one of the W-2 Box 12 IRS codes.
  /// </summary>
  public class W2Box12IRSCode
  {
    // Private internal variables.
    private string m_irsCode;
    private string m_description;

    /// <summary>
    /// Initializes a new instance of the <see cref="W2Box12IRSCode"/> class.
    /// </summary>
    public W2Box12IRSCode()
    {
      // The parameterless form starts both fields as empty strings rather than null.
      m_irsCode = string.Empty;
      m_description = string.Empty;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="W2Box12IRSCode"/> class.
    /// </summary>
    /// <param name="irsCode">The IRS code.</param>
    /// <param name="description">The description.</param>
    public W2Box12IRSCode(string irsCode, string description)
    {
      // These go through the setters, which store the arguments unchanged, including null.
      this.IRSCode = irsCode;
      this.Description = description;
    }

    /// <summary>
    /// Gets or sets the IRS code.
    /// </summary>
    /// <value>The IRS code.</value>
    public string IRSCode
    {
      get { return m_irsCode; }
      set { m_irsCode = value; }
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    public string Description
    {
      get { return m_description; }
      set { m_description = value; }
    }
  }
}
