/*
 * Adds BinarySearch overloads to a sortable collection. The results assume the items were sorted
 * with a matching comparer.
 */
using System.Collections;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public interface ISearchableCollection<T> : ISortableCollection<T>
	{
		int BinarySearch( T value );
		int BinarySearch( T value, System.Collections.IComparer comparer );
		int BinarySearch( int index, int count, T value, System.Collections.IComparer comparer );
	}
}
