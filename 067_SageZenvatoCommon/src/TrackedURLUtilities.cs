using System.Collections.Generic;

namespace Sage.Zenvato.Common
{
    public static partial class TrackedURLUtilities
    {
        /// <summary>The redirect server's address for the page, carrying its origination and source.</summary>
        public static string CreateTrackedURL(TrackedURLInfo info)
        {
            return RedirectURLHelper.CreateRedirectURL(info.DestinationID.ToString(), info.OriginatingSource,
                new Dictionary<string, object> { { "source", info.Source } });
        }
    }
}
