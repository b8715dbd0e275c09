/*
 * Posting modes, numbered by position from BatchPosting = 0.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PostingType
    {
        BatchPosting,
        RealTimePosting,
        SmartPosting
    }
}
