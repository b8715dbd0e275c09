using System;
using IdentityModel.OidcClient.Browser;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Raised through CloudIDDetails.DisplayCloudID before the cloud sign-in is shown. A handler
    /// that hosts the sign-in page sets CloudIDBrowser, which the sign-in then uses.
    /// </summary>
    public class DisplayCloudIDEventArgs : EventArgs
    {
        public static IBrowser CloudIDBrowser { get; set; }
    }
}
