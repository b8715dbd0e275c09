/*
 * Typed list built on CollectionBase that reports edits through ListChanged events, in the style
 * of IBindingList. Single-item calls go through CollectionBase.List, whose On*Complete hooks below
 * raise ItemAdded, ItemDeleted, ItemChanged or Reset. The range methods write InnerList directly
 * and raise nothing, while every Sort raises Reset through OnSorted. BeginInit and EndInit toggle
 * a flag that OnListChanged checks, and KeyedDataList overrides the same hooks to keep its key map
 * in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic
{
	public class DataList<T> : System.Collections.CollectionBase, System.ComponentModel.ISupportInitialize, System.Collections.Generic.IList<T>, ISearchableCollection<T>
	{
		#region INotifyList implementation

		/// <summary>
		/// Handlers live in a private delegate field, so only OnListChanged can raise the event.
		/// </summary>
		public event System.ComponentModel.ListChangedEventHandler ListChanged
		{
			[System.Diagnostics.DebuggerStepThrough]
			add
			{
				this.m_ListChangedDelegates += value;
			}
			[System.Diagnostics.DebuggerStepThrough]
			remove
			{
				this.m_ListChangedDelegates -= value;
			}
		}

		protected virtual void OnListChanged( System.ComponentModel.ListChangedEventArgs e )
		{
			if( this.m_suppressNotifications )
			{
				return;
			}

			// The delegate is copied to a local first, so a handler removed on another thread
			// between the null check and the call cannot cause a null invocation.
			System.ComponentModel.ListChangedEventHandler handler = this.m_ListChangedDelegates;

			if( handler != null )
			{
				handler( this, e );
			}
		}

		private System.ComponentModel.ListChangedEventHandler m_ListChangedDelegates;
		protected bool m_suppressNotifications = false;

		#endregion

		#region ISupportInitialize implementation

		/// <summary>
		/// Changes made until EndInit raise no ListChanged, and EndInit itself raises none, so
		/// bound views are not told about those changes.
		/// </summary>
		public void BeginInit()
		{
			this.m_suppressNotifications = true;
		}

		public void EndInit()
		{
			this.m_suppressNotifications = false;
		}

		#endregion

		#region IList<T> implementation

		public int IndexOf( T item )
		{
			return this.List.IndexOf( item );
		}

		public virtual void Insert( int index, T item )
		{
			this.List.Insert( index, item );
		}

		/// <summary>
		/// Both accessors go through the virtual GetItem and SetItem, so subclasses can intercept
		/// indexed access.
		/// </summary>
		public T this [int index]
		{
			get
			{
				return this.GetItem( index );
			}
			set
			{
				this.SetItem( index, value );
			}
		}

		protected virtual void SetItem( int index, T item )
		{
			this.List[index] = item;
		}

		protected virtual T GetItem( int index )
		{
			// The cast throws InvalidCastException if a range method has stored an object in
			// InnerList that is not a T.
			return ( T ) this.List[index];
		}

		public virtual void Add( T item )
		{
			this.List.Add( item );
		}

		public bool Contains( T item )
		{
			return this.List.Contains( item );
		}

		public void CopyTo( T[] array, int arrayIndex )
		{
			this.List.CopyTo( array, arrayIndex );
		}

#pragma warning disable 0108

		public bool IsReadOnly
		{
			get
			{
				return this.List.IsReadOnly;
			}
		}

#pragma warning restore 0108

		public virtual bool Remove( T item )
		{
			bool founditem = false;

			// Only the first equal item is removed. A missing item leaves the list unchanged and
			// returns false.
			int index = this.List.IndexOf( item );

			if( index >= 0 )
			{
				founditem = true;

				// NOTE: do not call InnerList.Remove(item), since that bypasses 
				//  the logic being executed in OnRemoveComplete, below.
				this.List.RemoveAt( index );
			}

			return founditem;
		}

		/// <summary>
		/// The enumerator skips null entries, so foreach may yield fewer items than Count.
		/// </summary>
		public System.Collections.Generic.IEnumerator<T> GetEnumerator()
		{
			return new DataListEnumerator<T>( this );
		}

		#endregion

		#region CollectionBase overrides

		protected override void OnClearComplete()
		{
			base.OnClearComplete();

			this.OnListChanged( new System.ComponentModel.ListChangedEventArgs( ListChangedType.Reset, -1 ) );
		}

		protected override void OnInsertComplete( int index, object value )
		{
			base.OnInsertComplete( index, value );

			this.OnListChanged( new System.ComponentModel.ListChangedEventArgs( ListChangedType.ItemAdded, index ) );
		}

		protected override void OnRemoveComplete( int index, object value )
		{
			base.OnRemoveComplete( index, value );

			this.OnListChanged( new System.ComponentModel.ListChangedEventArgs( ListChangedType.ItemDeleted, index ) );
		}

		protected override void OnSetComplete( int index, object oldValue, object newValue )
		{
			base.OnSetComplete( index, oldValue, newValue );

			this.OnListChanged( new System.ComponentModel.ListChangedEventArgs( ListChangedType.ItemChanged, index ) );
		}

		/// <summary>
		/// Virtual so that KeyedDataList can rebuild its key map before the Reset is raised.
		/// </summary>
		protected virtual void OnSorted()
		{
			this.OnListChanged( new ListChangedEventArgs( ListChangedType.Reset, 0 ) );
		}
		#endregion

		#region CollectionBase extensions

		/// <summary>
		/// Writing InnerList skips the On*Complete hooks, so no per-item events are raised here. A
		/// null collection is ignored.
		/// </summary>
		public virtual void AddRange( System.Collections.Generic.ICollection<T> collection )
		{
			if( collection != null )
			{
				this.InnerList.AddRange( ToCollection( collection ) );
			}
		}

		/// <summary>
		/// Unlike AddRange, a null collection reaches ArrayList.InsertRange, which throws
		/// ArgumentNullException.
		/// </summary>
		public virtual void InsertRange( int index, System.Collections.Generic.ICollection<T> collection )
		{
			this.InnerList.InsertRange( index, ToCollection( collection ) );
		}

		/// <summary>
		/// ArrayList.GetRange returns a view over InnerList rather than a copy, so writes through
		/// it change this list without raising events.
		/// </summary>
		public virtual System.Collections.ArrayList GetRange( int index, int count )
		{
			return this.InnerList.GetRange( index, count );
		}

		public virtual void RemoveRange( int index, int count )
		{
			this.InnerList.RemoveRange( index, count );
		}

		public virtual void AddRange( System.Collections.IEnumerable collection )
		{
			if( collection != null )
			{
				this.InnerList.AddRange( ToCollection( collection ) );
			}
		}

		public virtual void InsertRange( int index, System.Collections.IEnumerable collection )
		{
			this.InnerList.InsertRange( index, ToCollection( collection ) );
		}

		/// <summary>
		/// An ICollection is returned as it is, any other sequence is copied once into an
		/// ArrayList, and null stays null.
		/// </summary>
		private static System.Collections.ICollection ToCollection( System.Collections.IEnumerable collection )
		{
			System.Collections.ICollection items = collection as System.Collections.ICollection;

			if( items == null && collection != null )
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();

				foreach( object item in collection )
				{
					list.Add( item );
				}

				items = list;
			}

			return items;
		}

		public void Sort()
		{
			// Without a comparer, each item must implement IComparable; otherwise ArrayList.Sort
			// throws InvalidOperationException.
			this.InnerList.Sort();
			this.OnSorted();
		}

		public void Sort( System.Collections.IComparer comparer )
		{
			this.InnerList.Sort( comparer );
			this.OnSorted();
		}

		public void Sort( int index, int count, System.Collections.IComparer comparer )
		{
			this.InnerList.Sort( index, count, comparer );
			this.OnSorted();
		}

		/// <summary>
		/// The result is meaningful only on a list already sorted the same way. A miss returns the
		/// bitwise complement of the insertion point, so -3 means insert at 2.
		/// </summary>
		public int BinarySearch( T value )
		{
			return this.InnerList.BinarySearch( value );
		}

		public int BinarySearch( T value, System.Collections.IComparer comparer )
		{
			return this.InnerList.BinarySearch( value, comparer );
		}

		public int BinarySearch( int index, int count, T value, System.Collections.IComparer comparer )
		{
			return this.InnerList.BinarySearch( index, count, value, comparer );
		}

		public virtual T[] ToArray()
		{
			// The array is sized from Count. ArrayList.CopyTo throws if any stored object is not a
			// T.
			T[] array = new T[Count];
			this.InnerList.CopyTo( array );
			return array;
		}

		#endregion
	}
}
