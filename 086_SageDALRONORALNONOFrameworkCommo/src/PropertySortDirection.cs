/*
 * Sort direction that is paired with a property, as in IBasicList's multi-column Sort.
 */
namespace Sage.DALRONO.RALNONO.Framework.Common
{
	public enum PropertySortDirection
	{
		Ascending,
		Descending
	}
}
