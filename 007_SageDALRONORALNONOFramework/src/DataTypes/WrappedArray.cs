using System;
using System.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	/// <summary>
	/// Presents a sparse backing array as a list whose wrapper items are created lazily. It
	/// snapshots the original values on the first change so that edits can be detected.
	/// </summary>
	public abstract class WrappedArray : OwnedArray, IList, ICollection, IEnumerable, ITracksChanges
	{
		#region Protected Fields

		protected object[] m_originalValues;
		#endregion // Protected Fields

		#region Private Types

		protected class WrappedArrayEnumerator : IEnumerator
		{
			int m_index = -1;
			int m_itemCount;
			IList m_collection;
			object m_current;

			#region Constructors

			protected internal WrappedArrayEnumerator(WrappedArray theArray, int count)
			{
				m_collection = theArray;
				m_itemCount = count;
			}
			#endregion // Constructors

			#region IEnumerator Implementation

			public void Reset()
			{
				m_index = -1;
			}

			/// <summary>
			/// An item read as null also ends the enumeration, even when index is still below the
			/// count.
			/// </summary>
			public bool MoveNext()
			{
				// The underlying array can be sparse, so enumeration stops at the first null item.
				bool hasMore = (++m_index < m_itemCount);
				if (hasMore)
					m_current = m_collection[m_index];
				return (hasMore && m_current != null);
			}

			public object Current => m_current;
		#endregion // IEnumerator Implementation
		}
		#endregion // Private Types

		#region Constructors & Destructors

		protected WrappedArray(ITracksChanges parent, string propertyName)
			: base(parent, propertyName)
		{
		}
		#endregion // Constructors & Destructors

		#region IList interface implementation

		/// <summary>
		/// A wrapper is created at most once per slot. Later calls return the cached instance until
		/// that slot is set to null again.
		/// </summary>
		public object GetValue(int index)
		{
			object retVal = WrapperArray.GetValue(index);

			// If this returns nothing, we need to construct a child object and cache it.
			if (retVal == null)
			{
				retVal = CreateWrapperForItemAt(index);
				WrapperArray.SetValue(retVal, index);
			}

			return retVal;
		}

		object IList.this[int index]
		{
			get 
			{
				return GetValue(index);
			}
			set
			{
				// Items cannot be assigned through IList. Subclasses populate the backing array
				// themselves.
				throw new InvalidOperationException("Wrapped elements must be added by a sub-class");
			}
		}
		#endregion // IList interface implementation
		#region Public Properties & Indexers

		public override IEnumerator GetEnumerator()
		{
			return new WrappedArrayEnumerator(this, Length);
		}
		#endregion // Public Properties & Indexers

		#region Public Methods

		/// <summary>
		/// Comparing values forces wrappers to be created for every slot on both arrays.
		/// </summary>
		public override bool Equals(object obj)
		{
			WrappedArray that = obj as WrappedArray;
			if (that == null || Length != that.Length)
				return false;

			// Walk each value checking here.
			bool retVal = true;
			for (int index = 0; retVal && index < Length; ++index)
			{
				retVal = object.Equals(this.GetValue(index), that.GetValue(index));
			}

			return retVal;
		}

		public override int GetHashCode()
		{
			// Let every element of the wrapped array generate a partial hash, then
			// combine them together in some way to get the final hash value.
			int retVal = 0;

			// Walk each value checking here.
			for (int index = 0; index < Length; ++index)
			{
				// XOR makes the hash ignore element order, and equal elements in pairs cancel each
				// other out.
				retVal = retVal ^ this.GetValue(index).GetHashCode();
			}

			return retVal;
		}
		#endregion // Public Methods

		#region ObservableCollectionObject Overrides (ITracksChanges Interface)

		/// <summary>
		/// A property change only triggers the snapshot. It does nothing if a snapshot already
		/// exists.
		/// </summary>
		protected override void UpdateChangeList(string propertyName, object currentValue, object newValue)
		{
			// Sync up the original values array reference so we know which array items have been changed.
			GrabOriginalValues();
		}

		public override bool IsModified
		{
			get
			{
				// The array is modified if the array values are different than the original
				// array values, or, when no original values were taken, if a value tracks
				// changes and reports itself as modified.

				if (m_originalValues == null)
				{
					// With no snapshot, the scan stops at the first item that does not track
					// changes, so items after it are not checked.
					for (int index = 0; index < Length; ++index)
					{
						object currentValue = GetValue(index);

						ITracksChanges item = currentValue as ITracksChanges;
						if (item == null)
							break;
						if (item.IsModified)
							return true;
					}
				}
				else
				{
					for (int index = 0; index < Length; ++index)
					{
						object originalValue = m_originalValues[index];
						object currentValue = GetValue(index);

						// Now we have to handle comparing between items, even if the types are ICloneable. 
						// This because System.String unofficially supports the ICloneable interface.
						if (originalValue == null && currentValue != null || originalValue != null && currentValue == null)
							return true;
						else if (originalValue != currentValue && !originalValue.Equals(currentValue))
							return true;
					}
				}

				return false;
			}
		}

		public override void ClearChangeList()
		{
			// Wipe out the list of original values.
			if (m_originalValues != null)
			{
				// Nested items reset their own change lists before the snapshot is dropped.
				for (int index = 0; index < m_originalValues.Length; index++)
				{
					ITracksChanges wrapperItem = (WrapperArray.GetValue(index) as ITracksChanges);
					if (wrapperItem != null)
						wrapperItem.ClearChangeList();
				}

				m_originalValues = null;
			}
		}

		public override void CopyChangeListFrom(ITracksChanges source)
		{
			// Nothing is copied, not even item change lists, while change tracking is off.
			if (!TrackChanges)
				return;

			// The source must be a WrappedArray, or this cast throws InvalidCastException.
			WrappedArray that = (WrappedArray)source;

			if (that.m_originalValues != null)
				m_originalValues = (that.m_originalValues.Clone() as object[]);

			for (int index = 0; index < Length; index++)
			{
				// If the item tracks changes, copy its change list as well.
				ITracksChanges clone = that.GetValue(index) as ITracksChanges;
				if (clone != null)
				{
					ITracksChanges wrapperItem = GetValue(index) as ITracksChanges;
					if (wrapperItem != null)
						wrapperItem.CopyChangeListFrom(clone);
				}
			}
		}

		public override bool HasPropertyChanged(string propertyName)
		{
			return false;
		}

		public override void ChildPropertyIsChanging(string propertyName, ITracksChanges child)
		{
			// The snapshot must be taken before the parent is notified, so that it holds the
			// values from before the change.
			GrabOriginalValues();

			if (TrackChanges && this.Parent != null)
				Parent.ChildPropertyIsChanging(ParentPropertyName, this);
		}

		public override void ChildPropertyChanged(string propertyName, ITracksChanges child)
		{
			if (TrackChanges && this.Parent != null)
				Parent.ChildPropertyChanged(ParentPropertyName, this);
		}

		protected abstract System.Array WrapperArray { get; }

        protected abstract object CreateWrapperForItemAt(int index);
		#endregion // ObservableCollectionObject Overrides (ITracksChanges Interface)
		#region Private Methods

		protected void GrabOriginalValues()
		{
			if (m_originalValues == null && TrackChanges)
			{
				// Create a blank array for the size of our count, then go through each
				// item in the collection and decide whether to clone it or leave as is.
				m_originalValues = new object[Length];
				for (int index = 0; index < Length; ++index)
				{
					object currentValue = GetValue(index);

					if (currentValue is ICloneable cloneable)
						currentValue = cloneable.Clone();

					m_originalValues[index] = currentValue;
				}
			}
		}
		#endregion // Private Methods
	}
}
