/*
 * Names the outcomes reported after printing, including whether to reload the record.
 */
namespace Sage.Zenvato.Common
{
    public enum PrintResult
    {
        reLoadRecord = 0,
        noReloadRecord,
        newEntity,
        noActionRequired
    }
}
