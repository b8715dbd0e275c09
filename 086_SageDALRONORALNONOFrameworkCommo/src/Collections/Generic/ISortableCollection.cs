/*
 * Declares sorting of a whole collection, or of a range of it, by a non-generic IComparer.
 */
using System.Collections;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public interface ISortableCollection<T>
	{
		void Sort( int index, int count, System.Collections.IComparer comparer );

		void Sort( System.Collections.IComparer comparer );
	}
}
