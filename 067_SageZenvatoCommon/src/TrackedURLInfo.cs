namespace Sage.Zenvato.Common
{
    /// <summary>
    /// A page the program opens through the redirect server, with where the request comes from
    /// (the product flavor) and the place in the program that opened it.
    /// </summary>
    public class TrackedURLInfo
    {
        public enum DestinationIDs
        {
            RecommenderSelectionMenu,
            SBABrandPartnerSearching,
            CustSupLearnMore,
        }

        public TrackedURLInfo(DestinationIDs destinationID, string originatingSource, string source)
        {
            DestinationID = destinationID;
            OriginatingSource = originatingSource;
            Source = source;
        }

        public DestinationIDs DestinationID { get; private set; }
        public string OriginatingSource { get; private set; }
        public string Source { get; private set; }

        /// <summary>The running product flavor, which the redirect server takes as the origination.</summary>
        public static string GetOriginatingSource(DestinationIDs destinationID)
        {
            return FlavorManager.GetFlavorShortName();
        }

        /// <summary>The place in the program the page is opened from, named as the destination is.</summary>
        public static string GetSource(DestinationIDs destinationID)
        {
            return destinationID.ToString();
        }
    }
}
