namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// NotProcessed is 0 and so is the default when no result is set.
    /// </summary>
    public enum CVVResultCodes
    {
        NotProcessed, Match, NoMatch, NotPresent, IssuerNotCertified,
        // The acquirer's names for the codes above.
        NotSupported = NotProcessed, Matched = Match, NotMatched = NoMatch,
        ShouldHaveBeenPresent = NotPresent, Unavailable = IssuerNotCertified
    }
}
