/*
 * Supplies the timeout for OAuth calls. The timeout in seconds is read from a resource string
 * once, when the class is first used, and GetCancellationToken turns a number of seconds into a
 * token that cancels itself after that delay.
 */
using System;
using System.Text;
using System.Threading;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using resource = Sage.Zenvato.Common.ResourceManager;
namespace Sage.Zenvato.BusinessLogic.WebEmail.OAuthProvider
{
    public class OAuthProviderHelper
    {
        #region Constants

        public static readonly int CANCELLATION_TIMEOUT_IN_SECONDS = ConvertToInt(resource.Instance.GetString("Webmail.OAuth.Cancellation.Timeout.In.Seconds", false));

        #endregion

        #region Public Methods

        public static CancellationToken GetCancellationToken(int timeoutInSeconds)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            // A count of 0 cancels almost at once. A negative count throws, because CancelAfter
            // accepts no negative delay except -1 ms.
            cancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(timeoutInSeconds));
            return cancellationTokenSource.Token;
        }
        #endregion
        #region Private Methods

        private static int ConvertToInt(string input)
        {
            // A missing or non-numeric resource value leaves result at 0 instead of throwing,
            // which gives a zero-second timeout.
            _ = int.TryParse(input, out int result);
            return result;
        }
        #endregion
    }
}
