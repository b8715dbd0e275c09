/*
 * Names the two actions available for an existing temp table.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public enum TempTableExistOperation
    {
        DROP,
        TRUNCATE
    }
}
