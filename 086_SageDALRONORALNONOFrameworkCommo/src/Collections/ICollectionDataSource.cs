/*
 * Contract for a data source that loads or counts keys under an EntityFilter and fetches data for
 * given keys or all data in a sort order. It also creates new objects with their keys and reads
 * keys and revisions from data.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
	public interface ICollectionDataSource : ICloneable
	{
		void LoadKeys( IList keys, EntityFilter filter );

		int CountKeys( EntityFilter filter );

		KeyValuePairList LoadKeysAndRevisions( EntityFilter filter );

		IEnumerable GetDataRange( ICollection keys );

		IEnumerable GetAllData( EntitySortOrder filter );

		void CreateNew( out object key, out object newObject );

		object GetKey( object data );

		Revision GetRevision( object data );

		bool SupportsAsyncFetch
		{
			get;
		}
	}
}
