using System;
using System.Collections.Generic;
using System.Net.Mail; //for the MailMessage class
using System.IO; //for the File class
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.BusinessLogic.WebEmail.OAuthProvider;

namespace Sage.Zenvato.BusinessLogic.WebEmail {
  /// <summary>
  /// Container class for the message to be sent when sending an email.  Includes all
  /// the information used to build the System.Net.MailMessage class, which includes
  /// who to send to, message text, attachments, etc.
  /// </summary>
  public class EmailMessage {
    #region Fields
    /// <summary>
    /// Both separators are single characters; they are split on as character arrays.
    /// </summary>
    private static readonly string RECIPIENT_SEPERATOR = ";"; //used when seperating multiple recipients
    private static readonly string ATTACHMENT_SEPERATOR = ";"; //used when seperating multiple attachments

    public static readonly string HTML_IMAGE_ID = "htmlImage";
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor for EmailMessageClass
    /// </summary>
    /// <param name="subject">The email message subject</param>
    /// <param name="body">The email message body</param>
    /// <param name="toRecipients">Email addresses to send the message to separated with a ';'</param>
    /// <param name="ccRecipients">Email addresses to carbon copy the message to separated with a ';'</param>
    /// <param name="attachmentPaths">Locations of any files to attach to the email separated with a ';'</param>
    /// <param name="attachmentNames">Names of any files to attach to the email separated with a ';'</param>
    public EmailMessage(string subject, string body, string toRecipients, string ccRecipients, string attachmentPaths, string attachmentNames) {
      //Store copy of the info need for later
      Subject = subject.Trim();
      // Trim throws on a null subject or body, and GetRecipients throws on null recipient strings,
      // so callers must pass empty strings instead.
      Body = body.Trim();

      //get the email recipients
      ToRecipients = this.GetRecipients(toRecipients);
      CcRecipients = GetRecipients(ccRecipients);

      //collect a listing of attachments to add to the email - pass in the 2 strings which include
      //file locations and file names
      SetAttachments(attachmentPaths, attachmentNames);
    }
    #endregion

    #region Properties
    /// <summary>
    /// The subject of the email
    /// </summary>
    private string Subject { get; set; }

    /// <summary>
    /// The plain text body of the email
    /// </summary>
    private string Body { get; set; }

    /// <summary>
    /// MailAddresses for the To: recipients
    /// </summary>
    private MailAddressCollection ToRecipients { get; set; }

    /// <summary>
    /// MailAddresses for the Cc: recipiets
    /// </summary>
    private MailAddressCollection CcRecipients { get; set; }

    /// <summary>
    /// List of attachments for the email
    /// </summary>
    private List<EmailAttachment> Attachments { get; set; }

    /// <summary>
    /// HTML code for the email msg
    /// </summary>
    public string HtmlBody { get; set; }

    /// <summary>
    /// File name for the html image
    /// </summary>
    public string HtmlImage { get; set; }

    /// <summary>
    /// The event is static, so one handler formats HTML for every message; with no handler,
    /// FormatHtml leaves HtmlBody and HtmlImage null.
    /// </summary>
    public static event EventHandler<FormatHtmlMessageEventArgs> FormatHtmlMessage;
    protected void OnFormatHtmlMessage( FormatHtmlMessageEventArgs args )
    {
      var handler = FormatHtmlMessage;
      if (handler != null) handler(this, args);
    }


  #endregion

  #region Helpers
  /// <summary>
  /// Builds system.net.mailmessage object to be sent later by another class (EmailAccessin) with
  /// the help of an email account object
  /// </summary>
  /// <param name="account">Smtp account to be used for sending the email</param>
  /// <param name="message">System.Net.MailMessage to be built (Using account, message, attachments and recipient info)</param>
  public void BuildMailMessage(EmailAccount account, MailMessage message) {
      message.Subject = Subject;
      message.Body = Body;
      // The account user name must be a valid address because it is used as both the sender and,
      // when BccUser is set, the Bcc address.
      message.From = new MailAddress(account.UserName);

      //Copy recipients to the MailMessage Object
      AddEmailAddressesToMailMessage(message.To, ToRecipients);
      AddEmailAddressesToMailMessage(message.CC, CcRecipients);

      // if this account is set to Bcc, add the user to the email's Bcc list
      if(account.BccUser){
        message.Bcc.Add(new MailAddress(account.UserName));
      }

      //Add the attachments (zero or more)
      foreach (EmailAttachment Attachment in Attachments) {
        // Each attachment opens its file here, so a missing path throws before anything is sent.
        System.Net.Mail.Attachment MAttachment = new System.Net.Mail.Attachment(Attachment.FullPath);
        MAttachment.Name = Attachment.Name; ;

        // Add to email attachments
        message.Attachments.Add(MAttachment);
      }
      // HTML setup runs last because it replaces the plain text Body set above.
      if (!String.IsNullOrEmpty(HtmlBody)) {
        this.SetupHtml(message);
      }
    }

    /// <summary>
    /// Method will check send the email to the appropriate authetnticate or anonymous routine for processing
    /// </summary>
    /// <param name="account">EmailAccount object contaiing SMTP Server and Login information</param>
    public void SendEmail(EmailAccount account) {
      // Disposing the message also releases the attachment file handles opened while building it.
      using (MailMessage message = new MailMessage()) {
        this.BuildMailMessage(account, message);
        if(account.UsesOAuth()) {
          IOAuthProvider provider = account.GetOAuthProvider();
          provider.Send(account, message);
        } else {
          account.SelectedServer.Send(account, message);
        }
      }
    }
 
    /// <summary>
    /// Add the email addresses from the second list to the first list (Destination)
    /// </summary>
    /// <param name="messageAddresses">The list of email addresses to copy to</param>
    /// <param name="myAddresses">The list of email addresses to copy from</param>
    private void AddEmailAddressesToMailMessage(MailAddressCollection messageAddresses, MailAddressCollection myAddresses) {
      foreach (MailAddress myAddress in myAddresses) {
        messageAddresses.Add(myAddress);
      }
    }

    /// <summary>
    /// Seperates file locations and file names into a list of attachments
    /// </summary>
    /// <param name="attachmentPaths">Locations of all the attachments to add, seperated with ';' including the full folder path</param>
    /// <param name="attachmentNames">Names of all the attachments to add, seperated with ';'</param>
    private void SetAttachments(string attachmentPaths, string attachmentNames) {
      this.Attachments = new List<EmailAttachment>();

      if (!string.IsNullOrEmpty(attachmentPaths)) {
        // Paths and names are matched by position; a names string with fewer entries than paths
        // throws when indexing names, and attachmentNames must not be null when paths are given.
        List<string> locations = attachmentPaths.Split(ATTACHMENT_SEPERATOR.ToArray()).ToList<string>();
        List<string> names = attachmentNames.Split(ATTACHMENT_SEPERATOR.ToArray()).ToList<string>();

        for (int i = 0; i < locations.Count; i++) {
          EmailAttachment Attachment = new EmailAttachment(locations[i], names[i]);
          this.Attachments.Add(Attachment);
        }
      }
    }

  /// <summary>
  /// Returns a MailAddressCollection containing MailAddress classes from a string which
  /// contains multiple email addresses seperated with ';', ready to use with a MailMessage
  /// class
  /// </summary>
  /// <param name="receipients">Receipient email address strings seperated with ';'</param>
  /// <returns>Collection of MailAddress classes</returns>
  private MailAddressCollection GetRecipients(string receipients) {
      MailAddressCollection email = new MailAddressCollection();

      string[] recipientsList = receipients.Split(RECIPIENT_SEPERATOR.ToArray());

      foreach (string recipient in recipientsList) {
        if (!string.IsNullOrEmpty(recipient.Trim())) { //ignore empty strings
          MailAddress mailAddress = new MailAddress(recipient);
          email.Add(mailAddress);
        }
      }

      return email;
    }

    /// <summary>
    /// For adding html to the email body
    /// </summary>
    /// <param name="email"></param>
    private void SetupHtml(MailMessage email) {
      email.IsBodyHtml = true;
      email.Body = this.HtmlBody; //Html email should not include the plain text body.
      try {
      if (!string.IsNullOrEmpty(HtmlImage)) {
        // The linked image is only available through this alternate view; if adding it fails, the
        // message is still sent as HTML without the image.
        AlternateView imageView = AlternateView.CreateAlternateViewFromString(email.Body, null, "text/html");
        LinkedResource imageResource = new LinkedResource(HtmlImage);
        // The ContentId must match the cid reference in the HTML body or the image will not appear
        // inline.
        imageResource.ContentId = EmailMessage.HTML_IMAGE_ID; //must line up with email.Body => <img src="cid:htmlImage">
        imageView.LinkedResources.Add(imageResource);
        email.AlternateViews.Add(imageView);
      }

      }catch(Exception ex) {
        ZenvatoLogFile.Instance.ErrorFormat(ZenvatoLogFile.LogCategory.SMTPEmail, "Failed to attach email image:\r\n{0}",
                                              ex.ToString());
      }
    }

    public void FormatHtml(string htmlData) {
      FormatHtmlMessageEventArgs args = new FormatHtmlMessageEventArgs();
      args.HtmlData = htmlData;
      args.Body = Body;
      OnFormatHtmlMessage(args);
      // Results are read back from the args after the handlers run; a handler that sets nothing
      // leaves both properties null.
      HtmlBody = args.HtmlBody;
      HtmlImage = args.HtmlImage;
    }

    #endregion
  }

  public class FormatHtmlMessageEventArgs : EventArgs {
    public String Body { get; set; }
    public String HtmlData { get; set; }
    public bool Formatted { get; set; }
    public string HtmlBody { get; set; }
    public string HtmlImage { get; set; }
  }
}
