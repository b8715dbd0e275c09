namespace Sage.Zenvato.Common
{
    public static partial class TrackedURLUtilities
    {
        /// <summary>Opens the customer-support "learn more" page through the redirect server (the bridge image's Help menu).</summary>
        public static void LaunchTrackUrlForCustSupLearnMore()
        {
            const TrackedURLInfo.DestinationIDs page = TrackedURLInfo.DestinationIDs.CustSupLearnMore;
            WebUtility.LaunchURL(CreateTrackedURL(new TrackedURLInfo(page, TrackedURLInfo.GetOriginatingSource(page), TrackedURLInfo.GetSource(page))));
        }
    }
}
