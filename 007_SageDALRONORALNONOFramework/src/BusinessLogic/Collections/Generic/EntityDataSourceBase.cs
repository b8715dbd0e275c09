using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
	/// <summary>
	/// Data source for aITypedPersistentList interface.  This class converts <see cref="ObjectCreatedEventArgs"/> objects into
	/// the the specified value type.
	/// </summary>
	/// <typeparam name="ENTITY_TYPE">The TypedPersistentList value type.</typeparam>
	public abstract class EntityDataSourceBase<ENTITY_TYPE> : IPersistentListDataSource, IList<ENTITY_TYPE>, System.Collections.IList
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EntityDataSourceBase{ENTITY_TYPE}"/> class.
		/// </summary>
		/// <param name="owningCompany"></param>
		public EntityDataSourceBase(ContextBase owningCompany)
		{
			// LookupRelatedClasses calls a virtual method, so an override runs before the derived
			// constructor body has executed.
			Company = owningCompany;
			LookupRelatedClasses();
		}

        /// <summary>
        /// Gets the BusinessEntity that created this section.
        /// </summary>
        protected ContextBase Company { get; set; }

		/// <summary>
		/// The IList interface of the collection that was provided by the list engine Reset method.
		/// </summary>
		protected IList<ENTITY_TYPE> MyStorageListIntf { get; set; }

		/// <summary>
		/// Raises the <see cref="ListObjectCreated"/> ListObjectCreated event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnListObjectCreated(ObjectCreatedEventArgs e)
		{
			// Raise the ListObjectCreated event.
			EventHandler<ObjectCreatedEventArgs> handler = this.ListObjectCreated;
			// Handlers run before the object is added to storage, so they can finish initializing
			// it first.
			if (handler != null)
				handler(this, e);

			// If storage list has already been assigned (Reset was called),
			// add the item created to the storage list automatically.
			if (MyStorageListIntf != null)
				MyStorageListIntf.Add((ENTITY_TYPE)e.DataSourceObject);
		}

		/// <summary>
		/// Raises the <see cref="ListCapacityChanged"/> event.
		/// </summary>
		/// <param name="e"></param>
		protected void OnListCapacityChanged(CapacityChangedEventArgs e)
		{
			EventHandler<CapacityChangedEventArgs> handler = this.ListCapacityChanged;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// This is an optional overridable method HierarchicalListEntitySource classes
		/// that allows them to load and save additional related classes.
		/// </summary>
		/// <param name="attrList"></param>
		protected virtual void IdentifyRelatedFrameworkTypes(object[] attrList)
		{
		}

		private void LookupRelatedClasses()
		{
			object[] list = typeof(ENTITY_TYPE).GetCustomAttributes(typeof(RelatedFrameworkTypesAttribute), false);

			// Override per documentation
			IdentifyRelatedFrameworkTypes(list);
		}

		/// <summary>
		/// Resets the IPersistentList implementation that this data source is associated with.
		/// </summary>
		/// <param name="loadedValues"></param>
		public void Reset(IList loadedValues)
		{
			// A null argument leaves the current storage in place instead of detaching it. A list
			// of the wrong element type makes the storage null.
			if (loadedValues != null)
				this.MyStorageListIntf = loadedValues as IList<ENTITY_TYPE>;
		}

		/// <summary>
		/// Iterates over all items and fully resolves any underlying keys
		/// to actual references.
		/// </summary>
		public void FullyResolveItems()
		{
			// Do nothing
		}

		/// <summary>
		/// An event raised when the collection has created an object and is waiting for its initialization.
		/// </summary>
		public event EventHandler<ObjectCreatedEventArgs> ListObjectCreated;
		/// <summary>
		/// An event raised when the capacity of the list changes.
		/// </summary>
		public event EventHandler<CapacityChangedEventArgs> ListCapacityChanged;
		#region IPersistentListDataSource Members

		/// <summary>
		/// Gets a data source object for the specified index value, without applying any initialization transforms.
		/// </summary>
		/// <param name="index"></param>
		/// <returns>An instance of the source list object containing partially initialized data.  null if the index is not valid.</returns>
		public abstract object GetDataForIndex(int index);

		/// <summary>
		/// Loads the IPersistentList that this source provides data for.
		/// </summary>
        public abstract void Load();

		/// <summary>
		/// Loads the IPersistentList that this source provides data for.
		/// </summary>
		/// <param name="loadModifiers"></param>
		public abstract void Load(LoadModifiers loadModifiers);

		#endregion

		#region IList<ENTITY_TYPE> Members

		/// <summary>
		/// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"></see>.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
		/// <returns>
		/// The index of item if found in the list; otherwise, -1.
		/// </returns>
		public virtual int IndexOf(ENTITY_TYPE item)
		{
			// Every member below treats a missing storage as empty. Reads return -1, false, 0 or
			// default, and writes are silently ignored.
			int retVal = -1;
			if (MyStorageListIntf != null)
				retVal = MyStorageListIntf.IndexOf(item);
			return retVal;
		}

		/// <summary>
		/// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"></see> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// 	<paramref name="index"></paramref> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.
		/// </exception>
		public virtual void Insert(int index, ENTITY_TYPE item)
		{
			if (MyStorageListIntf != null)
				MyStorageListIntf.Insert(index, item);
		}

		/// <summary>
		/// Removes the <see cref="T:System.Collections.Generic.IList`1"></see> item at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// 	<paramref name="index"></paramref> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.
		/// </exception>
		public virtual void RemoveAt(int index)
		{
			if (MyStorageListIntf != null)
				MyStorageListIntf.RemoveAt(index);
		}

		/// <summary>
		/// Gets or sets the <typeparamref name="ENTITY_TYPE"/> at the specified index.
		/// </summary>
		/// <value></value>
		public virtual ENTITY_TYPE this[int index]
		{
			get
			{
				// Without storage this returns default for any index, even a negative one, and
				// does not throw.
				ENTITY_TYPE entity = default(ENTITY_TYPE);
				if (MyStorageListIntf != null)
					entity = MyStorageListIntf[index];
				return entity; 
			}
			set
			{
				if (MyStorageListIntf != null)
					MyStorageListIntf[index] = value;
			}
		}

		/// <summary>
		/// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		public virtual void Add(ENTITY_TYPE item)
		{
			if (MyStorageListIntf != null)
				MyStorageListIntf.Add(item);
		}

		/// <summary>
		/// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		public virtual void Clear()
		{
			if (MyStorageListIntf != null)
				MyStorageListIntf.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <returns>
		/// True if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
		/// </returns>
		/// <remarks>Equality is defined by the current storage collection engine. If not storage engine is set (Reset method is not called by list engine)
		/// this method returns false.</remarks>
		public bool Contains(ENTITY_TYPE item)
		{
			bool retVal = false;
			if (MyStorageListIntf != null)
				retVal = MyStorageListIntf.Contains(item);

			return retVal;
		}

		/// <summary>
		/// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"></see> to an <see cref="T:System.Array"></see>, starting at a particular <see cref="T:System.Array"></see> index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="T:System.Array"></see> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"></see>. The <see cref="T:System.Array"></see> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"></paramref> at which copying begins.</param>
		/// <remarks>If no storage engine is set (Reset method is not called by list engine) nothing is copied.</remarks>
		public void CopyTo(ENTITY_TYPE[] array, int arrayIndex)
		{
			if (MyStorageListIntf != null)
				MyStorageListIntf.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </returns>
		public int Count
		{
			get
			{
				if (MyStorageListIntf != null)
					return MyStorageListIntf.Count;
				return 0;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </summary>
		/// <value></value>
		/// <returns>true if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.
		/// </returns>
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <returns>
		/// True if <paramref name="item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </returns>
		/// <remarks>Equality is defined by the current storage collection engine. If not storage engine is set (Reset method is not called by list engine)
		/// this method returns false.</remarks>
		public virtual bool Remove(ENTITY_TYPE item)
		{
			bool retVal = false;
			if (MyStorageListIntf != null)
				retVal = MyStorageListIntf.Remove(item);
			return retVal;
		}
		#endregion

		#region IList Members

		int System.Collections.IList.Add(object value)
		{
			this.Add((ENTITY_TYPE)value);
			// The new item is assumed to be last. Without storage, Add does nothing and this
			// returns -1.
			return this.Count - 1;
		}

		void System.Collections.IList.Clear()
		{
			this.Clear();
		}

		bool System.Collections.IList.Contains(object value)
		{
			// The non-generic members cast with no type check, so a value of the wrong type throws
			// InvalidCastException.
			return this.Contains((ENTITY_TYPE)value);
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return this.IndexOf((ENTITY_TYPE)value);
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			this.Insert(index, (ENTITY_TYPE)value);
		}

		bool System.Collections.IList.IsFixedSize
		{
			get { return false; }
		}

		bool System.Collections.IList.IsReadOnly
		{
			get { return this.IsReadOnly; }
		}

		void System.Collections.IList.Remove(object value)
		{
			this.Remove((ENTITY_TYPE)value);
		}

		void System.Collections.IList.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = (ENTITY_TYPE)value;
			}
		}

		#endregion

		#region ICollection Members

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			// The items go through a typed buffer, so that the element type conversion to the
			// destination array is done by Array.CopyTo.
			ENTITY_TYPE[] newArray = new ENTITY_TYPE[this.Count];
			this.CopyTo(newArray, 0);
			newArray.CopyTo(array, index);
		}

		int System.Collections.ICollection.Count
		{
			get { return this.Count; }
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get { return false; }
		}

		object System.Collections.ICollection.SyncRoot
		{
			// No synchronization object is offered. Callers that lock on SyncRoot get
			// NotSupportedException.
			get { throw new NotSupportedException(); }
		}

		#endregion

		#region IEnumerable<ENTITY_TYPE> Members

		/// <summary>
		/// Creates an enumerator for this collection.
		/// </summary>
		/// <returns></returns>
		public IEnumerator<ENTITY_TYPE> GetEnumerator()
		{
			// Without storage this returns an empty enumerator, so a foreach over this source
			// sees no items.
			IEnumerator<ENTITY_TYPE> intf = Enumerable.Empty<ENTITY_TYPE>().GetEnumerator();
			if (MyStorageListIntf != null)
				intf = MyStorageListIntf.GetEnumerator();
			return intf;
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion
	}
}
