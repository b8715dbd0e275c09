/*
 * Adapts a Comparison<ITEM_TYPE> delegate to the non-generic IComparer, so a lambda can drive
 * DataList.Sort or BinarySearch. Each call casts both objects to ITEM_TYPE first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public class ComparisonWrapper<ITEM_TYPE> : IComparer
	{
		private Comparison<ITEM_TYPE> _comparison;

		public ComparisonWrapper( Comparison<ITEM_TYPE> comparison )
		{
			this._comparison = comparison;
		}

		public int Compare( object x, object y )
		{
			return this._comparison((ITEM_TYPE)x, (ITEM_TYPE)y);
		}
	}
}
