/*
 * Extends IList<ITEM_TYPE> with lookup, replacement and removal by key. SetItem takes the key from
 * the item itself, and KeyedDataList implements this interface with a key-to-index map.
 */
using System.Collections;


namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public interface IKeyedList<KEY_TYPE, ITEM_TYPE> : System.Collections.Generic.IList<ITEM_TYPE>
	{
		ITEM_TYPE GetItemByKey( KEY_TYPE key );

		void SetItem( ITEM_TYPE value );

		void RemoveByKey( KEY_TYPE key );

		bool ContainsKey( KEY_TYPE key );

		int IndexOfKey( KEY_TYPE key );

		System.Collections.Generic.ICollection<KEY_TYPE> Keys
		{
			get;
		}

		System.Collections.Generic.ICollection<ITEM_TYPE> Values
		{
			get;
		}

		bool TryGetValue( KEY_TYPE key, out ITEM_TYPE value );

		ITEM_TYPE this[KEY_TYPE key]
		{
			get;
			set;
		}
	}
}
