namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// NotProcessed is 0 and so is the default when no result is set.
    /// </summary>
    public enum CVVResultCodes
    {
        NotProcessed, Match, NoMatch, NotPresent, IssuerNotCertified
    }
}
