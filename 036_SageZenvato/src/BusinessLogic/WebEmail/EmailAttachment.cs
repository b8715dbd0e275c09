namespace Sage.Zenvato.BusinessLogic.WebEmail {
  /// <summary>
  /// EmailAttachment class used for collecting Miscellaneous Attachments
  /// </summary>
  public class EmailAttachment {
    /// <summary>
    /// Constructor for the EmailAttachment object
    /// </summary>
    /// <param name="filePath">The full path to the file</param>
    /// <param name="attachmentName">The name of the attachment</param>
    public EmailAttachment(string filePath, string attachmentName) {
      // Name is the display name the recipient sees; it need not match the file name in FullPath.
      this.Name = attachmentName;
      this.FullPath = filePath;
    }

    /// <summary>
    /// The name of the attachment
    /// </summary>
    public string Name { get; private set; } //ex: Customer.pdf

    // The full path of the attachment
    public string FullPath { get; private set; } //ex: C:\ProgramData\Sage\Reports\Context_GUID\Customer.pdf
  }
}
