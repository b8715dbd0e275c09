/*
 * Result shapes; sumAndCount, at 0, is the only member.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum ResultTypes
    {
        sumAndCount = 0
    }
}
