/*
 * Prenote states, from NotSent (0) through Rejected (3).
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PrenoteStatus
    {
        NotSent,
        Pending,
        Approved,
        Rejected
    }
}
