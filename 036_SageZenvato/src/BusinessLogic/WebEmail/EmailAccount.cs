using System.Linq;
using Sage.Zenvato.BusinessLogic.SageDrive;
using Sage.Zenvato.BusinessLogic.WebEmail.OAuthProvider;

namespace Sage.Zenvato.BusinessLogic.WebEmail {
  /// <summary>
  /// Class used to hold all the information for a SMTP email account
  /// </summary>
  public class EmailAccount {
    /// <summary>
    /// The password is held only in encrypted form; PasswordPadding and CheckSum are the extra
    /// outputs needed to decrypt it and must be kept together with the bytes.
    /// </summary>
    private byte[] _EncryptedPassword; //password encrypted in memory
    private int PasswordPadding;
    private string CheckSum = string.Empty;

    /// <summary>
    /// SMTP Server port, security and any additional headers required
    /// </summary>
    public SmtpServer SelectedServer { get; set; }

    /// <summary>
    /// The user name to use when connecting to the SMPT Server
    /// </summary>
    public string UserName { get; set; }

    /// <summary>
    /// True if the isntalled MAPI provider should be used to send email messages
    /// </summary>
    public bool IsMapi { get; set; }

    /// <summary>
    /// Flag indicating if the user should be Bcc'd (backup copy of the email.
    /// </summary>
    public bool BccUser { get; set; }

    /// <summary>
    /// Default constructor intended for use with MAPI
    /// </summary>
    public EmailAccount() {
      // The default constructor leaves SelectedServer null, so UsesOAuth and GetOAuthProvider must
      // not be called on a MAPI account.
      IsMapi = true;
      BccUser = false;
    }

    /// <summary>
    /// Constructor used when creating an account from SMTP settings loaded from the database.
    /// Note: The Password is in clear text and will be encrypted
    /// </summary>
    /// <param name="selectedServer">SMTP Server, Port, and Security settings</param>
    /// <param name="username">The user name to authenticate to the SMTP server</param>
    /// <param name="password">The password to authenticate to the SMTP server</param>
    public EmailAccount(SmtpServer selectedServer, string username, string password) {
      this.SelectedServer = selectedServer;
      this.UserName = username;
      SetPassword(password);
      IsMapi = false;
      BccUser = false;
    }

    #region Methods
    /// <summary>
    /// Checks to see if the user needs to be propmted for a password
    /// </summary>
    /// <returns>True if the user needs to be prompted for a password, else false.</returns>
    public bool PromptForPassword() {
      // Null bytes mean no password was set or it was cleared; an empty password is never stored.
      return _EncryptedPassword == null;
    }

    /// <summary>
    /// Clears the password
    /// </summary>
    public void ClearPassword() {
      this._EncryptedPassword = null;
      this.PasswordPadding = 0;
      this.CheckSum = string.Empty;
    }

    /// <summary>
    /// Gets the decrypted version of the password
    /// </summary>
    /// <returns>The plain text password or empty string if a password has not been set</returns>
    public string GetDecryptedPassword() {
      string password = string.Empty;
      if (_EncryptedPassword != null) {
        // The company context ID is part of the key, so the password can only be read back under
        // the same company context it was set in.
        password = FileProcessing.DecryptString(_EncryptedPassword, CompanyContext.Instance.ContextId.ToString(), CheckSum, PasswordPadding);
      }
      return password;
    }

    /// <summary>
    /// Sets the password and encrypts it
    /// </summary>
    /// <param name="password">The password</param>
    public void SetPassword(string password) {
      // Null or empty clears all three fields rather than encrypting an empty string.
      if (!string.IsNullOrEmpty(password)) {
        _EncryptedPassword = FileProcessing.EncryptString(password, CompanyContext.Instance.ContextId.ToString(), out CheckSum, out PasswordPadding);
      } else {
        ClearPassword();
      }
    }

    /// <summary>
    /// Returns true if this account should use OAuth
    /// </summary>
    /// <returns>True if OAuth, otherwise false</returns>
    public bool UsesOAuth() {
      bool usesOAuth = false;

      // Server names match exactly and case-sensitively; any unlisted name falls through to false,
      // same as "Yahoo" and "Other".
      switch (this.SelectedServer.Name) {
        case "Gmail":
        case "Outlook.com":
          usesOAuth = true;
          break;
        case "Yahoo":
        case "Other":
          usesOAuth = false;
          break;
        default:
          break;
      }

      return usesOAuth;
    }

    /// <summary>
    /// Gets the configured OAuth Provider
    /// </summary>
    /// <returns>The OAuth provider, or null if the server does not use OAuth</returns>
    public IOAuthProvider GetOAuthProvider() {
      IOAuthProvider provider = null;

      // Must cover the same names as UsesOAuth; a name that returns true there but null here would
      // make SendEmail fail on a null provider.
      switch (this.SelectedServer.Name) {
        case "Gmail":
          provider = new GmailOAuthProvider();
          break;
        case "Outlook.com":
          provider = new OutlookOAuthProvider();
          break;
        case "Yahoo":
        case "Other":
        default:
          break;
      }

      return provider;
    }

    #endregion
  }
}
