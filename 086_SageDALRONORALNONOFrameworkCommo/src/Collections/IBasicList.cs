/*
 * Contract for a non-generic, bindable, cloneable list that adds sorting by a comparer or by an
 * ordered list of property and direction pairs, plus range add and remove.
 */
using System;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	public interface IBasicList : System.Collections.IList, System.ComponentModel.IBindingList, System.ICloneable
	{
		void Sort( System.Collections.IComparer comparer );

		void Sort( List<KeyValuePair<System.ComponentModel.PropertyDescriptor, PropertySortDirection>> sortOrders );

		void RemoveRange( int index, int count );

		void AddRange( System.Collections.IEnumerable collection );
	}
}
