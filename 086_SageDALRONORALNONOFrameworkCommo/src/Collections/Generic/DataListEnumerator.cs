/*
 * Walks a DataList<T> by index and skips entries that are null, using the item count captured when
 * the enumerator was created.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public class DataListEnumerator<T> : System.Collections.Generic.IEnumerator<T>
	{
		private int m_itemCount;
		private DataList<T> m_collection;
		private T m_current;
		private int m_index = -1;

		protected internal DataListEnumerator( DataList<T> collection )
		{
			this.m_collection = collection;
			// The count is fixed here, so Reset rewinds without noticing items added or removed
			// since then.
			this.m_itemCount = collection.Count;
		}

		#region IEnumerator<T> implementation

		public T Current
		{
			get
			{
				return this.m_current;
			}
		}

		public void Dispose()
		{
			this.m_index = -1;
			this.m_current = default( T );
			this.m_collection = null;
		}

		#endregion

		#region IEnumerator implementation

		object IEnumerator.Current
		{
			get
			{
				return this.m_current;
			}
		}

		public bool MoveNext()
		{
			bool result;

			// Advances until it finds a non-null item or reaches the captured count. For example,
			// [a, null, b] yields a, then b, and the third call returns false. Items added after
			// creation are never reached.
			for( result = (++this.m_index) < this.m_itemCount; result && ( object )( this.m_current = this.m_collection[this.m_index] ) == null ; result = ( ++this.m_index < this.m_itemCount ) )
			{
				// intentionally left empty
			}

			return result && ( ( object )this.m_current != null );
		}

		public void Reset()
		{
			this.m_index = -1;
			this.m_current = default( T );
		}

		#endregion
	}
}
