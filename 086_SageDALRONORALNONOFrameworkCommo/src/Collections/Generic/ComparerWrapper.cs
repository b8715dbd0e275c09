/*
 * Adapts a generic IComparer<ITEM_TYPE> to the non-generic IComparer that DataList.Sort and
 * BinarySearch take. Each call casts both arguments to ITEM_TYPE before comparing them.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public class ComparerWrapper<ITEM_TYPE> : IComparer
	{
		private IComparer<ITEM_TYPE> _comparer;

		public ComparerWrapper( IComparer<ITEM_TYPE> comparer )
		{
			this._comparer = comparer;
		}

		public int Compare( object x, object y )
		{
			return this._comparer.Compare(( ITEM_TYPE ) x, ( ITEM_TYPE ) y);
		}
	}
}
