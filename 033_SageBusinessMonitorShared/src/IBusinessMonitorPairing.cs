using System.Linq;

namespace Sage.BusinessMonitor.Shared
{
    public interface IBusinessMonitorPairing
    {
        bool IsAdmin { get; }
        string GetCompanyGUID();
        string GetCompanyGUID(string companyId);
        string GetCompanyDataPath();

        /// <summary>
        /// Get the name of the server that the company files are located at.
        /// This will be used when pulling data from the file server in the event that the cloud is unavailable.
        /// </summary>
        /// <returns>The name of the server that the company files are located at</returns>
        string GetCompanyDataServerName();

        bool SaveUniquenessData(string uniquenessSerialization);
        string GetUniquenessData();

        bool SaveToken(Token token);
        bool DeleteToken(Token token);

        string GetToken();
        string GetToken(string companyId);

        bool IsPaired { get; }

        /// <summary>
        /// Returns the page content or address for a PageID; aliases resolve to the same page as
        /// their targets.
        /// </summary>
        string GetPage(PageID page_id);
    }

    /// <summary>
    /// Enumeration of the pages in the optional WebView for the BMA pairing process.
    /// </summary>
    public enum PageID
    {
        /// <summary>
        /// Pairing = index.aspx
        /// </summary>
        Pairing = 0,
        /// <summary>
        /// Noon-Sage Windows user -  non_admin.htm
        /// </summary>
        NonAdmin,
        /// <summary>
        /// General error message - error.htm
        /// </summary>
        Error,
        /// <summary>
        /// Movei-on page after successful pairing - pair_success.aspx
        /// </summary>
        Success,
        /// <summary>
        /// Static page to display while pairing is in progress, to provide visual feedback that there is something going on - loading.htm
        /// </summary>
        Loading,
        /// <summary>
        /// The initial page for unpairing - remove_user.aspx
        /// </summary>
        Unpairing,
        /// <summary>
        /// Successful completion of unpairing transaction - remove_user_success.aspx
        /// </summary>
        UnpairingSuccess,
        /// <summary>
        /// Terms and condition license agreement - privacy_policy.aspx
        /// </summary>
        Terms,
        /// <summary>
        /// The token being used to pair is already in use by another user
        /// </summary>
        TokenInUse,
        /// <summary>
        /// Generic catchall error.
        /// </summary>
        OtherError,
        /// <summary>
        /// The token being used to unpair is not valid
        /// </summary>
        UnpairingError,
        /// <summary>
        /// Page on which the user enters the invite code.
        /// </summary>
        EnterCode,

        // The names the host (Sage.Zenvato.UI) and the pairing dialog (BizmonPairing) use for the
        // pages above.
        ValidateUserError = NonAdmin,
        /// <summary>
        /// Each alias shares its target's numeric value, so a switch cannot list both names, and
        /// ToString may print either name.
        /// </summary>
        Loader = Loading,
        TermsAndCondition = Terms,
        NotAdmin = NonAdmin,
        Admin_Paired = Pairing,
        /// <summary>
        /// Admin_NotPaired maps to EnterCode, value 11, the last auto-numbered page.
        /// </summary>
        Admin_NotPaired = EnterCode,
        SubmitToken_Admin_Paired = Success,
        SubmitToken_Admin_NotPaired = Error,
        SubmitToken_Working = Loading,
        SubmitToken_Error = OtherError,
        DisconnectServer_Success = UnpairingSuccess,
        DisconnectServer_Error = UnpairingError,
        /// <summary>
        /// A new member added after this line would take Terms + 1 = 8 and collide with TokenInUse,
        /// so add new pages before EnterCode's alias block.
        /// </summary>
        TermsConditions = Terms
    }


}
