/*
 * List of keyed items that keeps a dictionary from each item's Key to its current index, so key
 * lookups avoid scanning the list. Every path that changes the list repairs the map. Single-item
 * hooks shift indexes and add or drop one key, while range methods shift or re-add keys and then
 * raise a single Reset. Sorting rebuilds the map from scratch. Keys must be unique: adding an item
 * whose key is already mapped makes Dictionary.Add throw ArgumentException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public class KeyedDataList<KEY_TYPE, ITEM_TYPE> : DataList<ITEM_TYPE>, System.Collections.Generic.IList<ITEM_TYPE>, IKeyedList<KEY_TYPE, ITEM_TYPE> where ITEM_TYPE : IKeyedData<KEY_TYPE>
	{
		#region IKeyedList<KEY_TYPE, ITEM_TYPE> implementation

		/// <summary>
		/// Returns default(ITEM_TYPE), which is null for reference types, when the key is not
		/// mapped.
		/// </summary>
		public ITEM_TYPE GetItemByKey( KEY_TYPE key )
		{
			int index = this.IndexOfKey( key );

			if( index != -1 )
			{
				return this[index];
			}

			return default( ITEM_TYPE );
		}

		/// <summary>
		/// Replaces the item that holds the same key in place, or appends the item when its key is
		/// new.
		/// </summary>
		public void SetItem( ITEM_TYPE value )
		{
			KEY_TYPE key = value.Key;
			int index = this.IndexOfKey( key );

			if( index != -1 )
			{
				this[index] = value;
			}
			else
			{
				this.Add( value );
			}
		}

		public void RemoveByKey( KEY_TYPE key )
		{
			int index = -1;

			// RemoveAt through List runs OnRemoveComplete, which drops the key and shifts the
			// later entries.
			if( this.DataMap.TryGetValue( key, out index ) )
			{
				this.List.RemoveAt( index );
			}
		}

		public bool ContainsKey( KEY_TYPE key )
		{
			return this.DataMap.ContainsKey( key );
		}

		public int IndexOfKey( KEY_TYPE key )
		{
			int index = 0;

			if( !this.DataMap.TryGetValue( key, out index ) )
			{
				index = -1;
			}

			return index;
		}

		public System.Collections.Generic.ICollection<KEY_TYPE> Keys
		{
			get
			{
				return this.DataMap.Keys;
			}
		}

		public System.Collections.Generic.ICollection<ITEM_TYPE> Values
		{
			get
			{
				// Returns a live view: the list itself, not a copy.
				return this;
			}
		}

		public ITEM_TYPE this[KEY_TYPE key]
		{
			get
			{
				return this.GetItemByKey( key );
			}
			set
			{
				// Keys are compared with the default equality comparer, and a mismatch throws
				// before anything changes.
				if( !System.Collections.Generic.EqualityComparer<KEY_TYPE>.Default.Equals( key, value.Key ) )
				{
					throw new ArgumentException( "Invalid attempt to set a key's related value with an item that has a different key" );
				}

				this.SetItem( value );
			}
		}

		public bool TryGetValue( KEY_TYPE key, out ITEM_TYPE value )
		{
			value = this.GetItemByKey( key );
			return ( object )value != null;
		}

		protected System.Collections.Generic.Dictionary<KEY_TYPE, int> DataMap
		{
			get
			{
				// The map is created on first use and sized to the list's current capacity.
				if( this.m_dataMap == null )
				{
					this.m_dataMap = new System.Collections.Generic.Dictionary<KEY_TYPE, int>( this.Capacity );
				}

				return this.m_dataMap;
			}
		}

		#endregion

		#region DataList<CHILD_ITEM_TYPE> overrides

		protected override void OnClearComplete()
		{
			// The map is cleared before the base raises Reset, so handlers see an empty map.
			this.DataMap.Clear();

			base.OnClearComplete();
		}

		protected override void OnInsertComplete( int index, object value )
		{
			// Later entries move up first so the new key can take index. With A at 0 and B at 1,
			// inserting C at 0 gives A 1, B 2 and C 0. If Add throws, for example on a duplicate
			// key, the shift is undone and the map is left as it was.
			this.UpdateMappedIndexes( index, 1 );
			try
			{
				this.DataMap.Add( ( ( ITEM_TYPE ) value ).Key, index );
			}
			catch
			{
				this.UpdateMappedIndexes( index, -1 );
				throw;
			}

			base.OnInsertComplete( index, value );
		}

		protected override void OnRemoveComplete( int index, object value )
		{
			// Dropping the key and then shifting later entries down keeps them aligned. Removing B
			// at 1 from A, B, C moves C from 2 to 1.
			this.DataMap.Remove( ( ( ITEM_TYPE )value ).Key );

			UpdateMappedIndexes( index, -1 );

			base.OnRemoveComplete( index, value );
		}

		protected override void OnSetComplete( int index, object oldValue, object newValue )
		{

			// If the new key is already mapped elsewhere, Add throws and the old key is restored
			// at index. A key equal to the old one is simply re-added.
			this.DataMap.Remove( ( ( ITEM_TYPE ) oldValue ).Key );
			try
			{
				this.DataMap.Add( ( ( ITEM_TYPE ) newValue ).Key, index );
			}
			catch
			{
				this.DataMap[( ( ITEM_TYPE ) oldValue ).Key] = index;
				throw;
			}

			base.OnSetComplete( index, oldValue, newValue );
		}


		#region CollectionBase extensions

		public override void AddRange( System.Collections.Generic.ICollection<ITEM_TYPE> collection )
		{
			// The base writes InnerList without per-item hooks, so the keys are added here and one
			// Reset stands for all the insertions.
			base.AddRange( collection );
			this.AddKeys( collection );

			this.OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, 0 ) );
		}

		public override void AddRange( System.Collections.IEnumerable collection )
		{
			// A sequence that is not a collection is read once, so the keys are mapped from the
			// very items that were added.
			if( collection != null && !( collection is System.Collections.ICollection ) )
			{
				collection = new System.Collections.Generic.List<ITEM_TYPE>( System.Linq.Enumerable.Cast<ITEM_TYPE>( collection ) );
			}

			base.AddRange( collection );
			this.AddKeys( collection );

			this.OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, 0 ) );
		}

		public override void InsertRange( int index, System.Collections.Generic.ICollection<ITEM_TYPE> collection )
		{
			// Existing indexes shift before the insert. With A at 0 and B at 1, inserting X, Y at
			// 1 moves B to 3, and then AddKeys maps X to 1 and Y to 2.
			this.UpdateMappedIndexes( index, collection.Count );
			base.InsertRange( index, collection );
			this.AddKeys( collection );

			this.OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, 0 ) );
		}

		public override void InsertRange( int index, System.Collections.IEnumerable collection )
		{
			if( collection != null && !( collection is System.Collections.ICollection ) )
			{
				collection = new System.Collections.Generic.List<ITEM_TYPE>( System.Linq.Enumerable.Cast<ITEM_TYPE>( collection ) );
			}

			// The items are counted by enumerating them, which gives how far the existing indexes
			// must shift.
			int count = 0;

			foreach( object o in collection )
			{
				++count;
			}

			this.UpdateMappedIndexes( index, count );
			base.InsertRange( index, collection );
			this.AddKeys( collection );

			this.OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, 0 ) );
		}


		/// <summary>
		/// We need to recalculate the index of everything in this list w/ index > [index + count]
		/// </summary>
		/// <param name="index"></param>
		/// <param name="count"></param>
		public override void RemoveRange( int index, int count )
		{
			bool raiseListChanged = false;

			try
			{
				// Invalid or empty ranges skip the map and leave the base call to throw or do
				// nothing, and no Reset is raised. Each pass shifts from index rather than i,
				// because the list itself is unchanged until the base call. Removing 1..2 from A,
				// B, C, D drops B and then C, and moves D from 3 to 2 to 1.
				if( ( count > 0 ) && ( index >= 0 ) && ( index + count <= this.Count ) )
				{
					for( int i = index; i < ( index + count ); ++i )
					{
						ITEM_TYPE item = this[i];

						this.DataMap.Remove( item.Key );
						this.UpdateMappedIndexes( index, -1 );

						raiseListChanged = true;
					}
				}

				base.RemoveRange( index, count );
			}
			finally
			{
				if( raiseListChanged )
				{
					this.OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, 0, 0 ) );
				}
			}
		}

		protected override void OnSorted()
		{
			// Sorting can move every item, so the map is rebuilt before the base raises Reset.
			this.RebuildDataMap();

			base.OnSorted();
		}

		#endregion

		#region Private methods

		private void UpdateMappedIndexes( int index, int offset )
		{
			// The keys are copied to an array so values can be rewritten while looping. Each call
			// costs time proportional to the size of the map.
			KEY_TYPE[] keys = new KEY_TYPE[this.DataMap.Keys.Count];
			this.DataMap.Keys.CopyTo( keys, 0 );

			foreach( KEY_TYPE key in keys )
			{
				if( this.DataMap[key] >= index )
				{
					this.DataMap[key] = this.DataMap[key] + offset;
				}
			}
		}

		private void AddKeys( System.Collections.IEnumerable collection )
		{
			if( collection != null )
			{
				foreach( ITEM_TYPE item in collection )
				{
					// IndexOf scans the list, so adding n items this way takes time that grows
					// with n squared.
					this.DataMap.Add( item.Key, this.IndexOf( item ) );
				}
			}
		}

		private void RebuildDataMap()
		{
			this.DataMap.Clear();
			// Values is the list itself, so this re-adds every non-null item at its current index.
			this.AddKeys( this.Values );
		}

		#endregion

		#endregion

		private System.Collections.Generic.Dictionary<KEY_TYPE, int> m_dataMap;
	}
}
