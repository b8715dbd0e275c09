/*
 * Object-typed contract for reading, setting and removing list entries by key. ComVisible(false)
 * keeps it out of COM type libraries.
 */
using System.Runtime.InteropServices;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	[ComVisible( false )]
	public interface IKeyedDataList
	{
		object ReadItem( object key );

		void SetItem( object key, object value );

		void RemoveByKey( object key );

		object this[object key]
		{
			get;
			set;
		}

		bool ContainsKey( object key );

		int IndexOfKey( object key );
	}
}
