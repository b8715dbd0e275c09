using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	/// <summary>
	/// PrimitiveOwnedArray&lt;ITEM_TYPE&gt; defines a ValidatingComponent class which exposes
	/// arrays to be included in higher level ValidatingComponents.
	/// </summary>
	/// <typeparam name="ITEM_TYPE">Primitive data type for which an array
	/// should be created.</typeparam>
	public class PrimitiveOwnedArray<ITEM_TYPE> : 
        ValidatingComponent, 
        ITracksChanges,
		IList,
        ICollection,
        IList<ITEM_TYPE>,
        ICollection<ITEM_TYPE>,
        IEnumerable<ITEM_TYPE>
	{
		/// <summary>
		/// The caller's array is kept as it is, so anyone else holding that reference sees every
		/// write made here.
		/// </summary>
		private ITEM_TYPE [] m_array;
		/// <summary>
		/// Holds a snapshot taken before the first tracked change. Null means nothing is modified.
		/// </summary>
		protected ITEM_TYPE[] m_originalValues;

		/// <summary>
		/// Constructor. Creates an OwnedArray enclosing a ValidatingComponent[]
		/// or PrimitiveDataType[] array.
		/// </summary>
		public PrimitiveOwnedArray(ITracksChanges parent, string propertyName, ITEM_TYPE[] array)
			: base(parent, propertyName)
		{
			m_array = array;
		}


		/// <summary>
		/// Returns the internal array of ValidatingComponents or PrimitiveDataTypes
		/// </summary>
		public ITEM_TYPE[] Data
		{
			get { return m_array; }
		}

		/// <summary>
		/// Returns the number of items in the internal array
		/// </summary>
		public int Length
		{
			get { return Data.Length; }
		}

		/// <summary>
		/// Returns the rank (dimensions) of the internal array
		/// </summary>
		public int Rank
		{
			get { return Data.Rank; }
		}

        public override object Clone()
        {
            // Only the array is copied, so reference-type items are shared between the clone and
            // this array. The clone keeps the same parent.
            ITEM_TYPE[] newCopy = m_array.Clone() as ITEM_TYPE[];
            return new PrimitiveOwnedArray<ITEM_TYPE>(Parent, ParentPropertyName, newCopy);
        }


		public override void  CopyChangeListFrom(ITracksChanges source)
		{
 			// The cast throws if source is a different type. Nothing is copied when tracking is
 			// off, and when the source has no snapshot this array's own snapshot is kept.
 			if (TrackChanges == true)
			{
                PrimitiveOwnedArray<ITEM_TYPE> str = (PrimitiveOwnedArray<ITEM_TYPE>)source;

                // Okay for this to be null -- it means the merged object is not modified
                if (str.m_originalValues != null)
                {
                    m_originalValues = (ITEM_TYPE[])str.m_originalValues.Clone();
                }
			}
		}

		public int GetLength(int dimension)
		{
			return Data.GetLength(dimension);
		}

        /// <summary>
        /// Equality is by item and by order, using the default comparer for the item type.
        /// </summary>
        public override bool Equals(object obj)
        {
            PrimitiveOwnedArray<ITEM_TYPE> secondObject = obj as PrimitiveOwnedArray<ITEM_TYPE>;
            if (secondObject == null)
            {
                return false;
            }

            if (this.Length != secondObject.Length)
            {
                return false;
            }

            bool retval = true;
            for (int i = 0; retval && i < this.Length; i++)
            {
                retval = EqualityComparer<ITEM_TYPE>.Default.Equals(this[i], secondObject[i]);
            }

            return retval;
        }

        /// <summary>
        /// GetHashCode isn't really correct here -- it just adds all the hashcodes together
        /// with no regard to property names.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is the sum of the item hashes, so arrays holding the same items in a
            // different order hash alike. The addition can overflow and wrap around.
            int retval = 0;

            for (int i = 0; i < this.Length; i++)
                retval += EqualityComparer<ITEM_TYPE>.Default.GetHashCode(this[i]);

            return retval;
        }


		public int GetUpperBound(int dimension)
		{
			return Data.GetUpperBound(dimension);
		}

		public int GetLowerBound(int dimension)
		{
			return Data.GetLowerBound(dimension);
		}


		protected override object CreateValidationClone (string propertyName, object value)
		{
			return value;
		}

		protected void PreItemSet (int index, ITEM_TYPE value )
		{
			base.PrePropertySet ("Item"+index.ToString(), this[index], value);

			// An update to an OwnArray element means the ValidatingComponent that
			// owns it has effectively been modified
			if (Parent != null)
			{
				Parent.ValidateForPropertySet (ParentPropertyName, value);
			}
		}

		protected void PostItemSet (int index, ITEM_TYPE value)
		{
			PostPropertySet ("Item"+index.ToString(), value );
		}

		/// <summary>
		/// Only the parent is marked dirty, because the array keeps no dirty flag of its own.
		/// </summary>
		public override void MarkAsDirty()
		{
			if (Parent != null)
			{
				Parent.MarkAsDirty();
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			return Data.GetEnumerator();	
		}

        #region IList Members

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

		object IList.this[int index]
		{
			get { return Data.GetValue(index); }
			set
			{
				/*
				 * This is called on set of a new value
				 */
				if (Data.GetValue(index) != value) // Values not equal, must update item
				{
					// The cast throws if the value is not an ITEM_TYPE, before validation runs or
					// anything is written.
					PreItemSet(index, (ITEM_TYPE)value);
                    Data.SetValue(value, index);
					PostItemSet(index, (ITEM_TYPE)value);
				}
			}
		}

		/*
		 Method not implemented -- doesn't really apply to arrays
		*/
		void IList.RemoveAt(int index)
		{
            throw new NotImplementedException("Operation not supported");
		}

		/*
		 Method not implemented -- doesn't really apply to arrays
		*/
		void IList.Insert(int index, object value)
		{
            throw new NotImplementedException("Operation not supported");
		}

		/*
		 Method not implemented -- doesn't really apply to arrays
		*/
		void IList.Remove(object value)
		{
            throw new NotImplementedException("Operation not supported");
		}

		/*
		 Method not implemented -- doesn't really apply to arrays
		*/
		bool IList.Contains(object value)
		{
            throw new NotImplementedException("Operation not supported");
		}

		/*
		 Method not implemented -- doesn't really apply to arrays
		*/
		void IList.Clear()
		{
            throw new NotImplementedException("Operation not supported");
		}

		/*
		 Method not implemented -- doesn't really apply to arrays
		*/
		int IList.IndexOf(object value)
		{
            throw new NotImplementedException("Operation not supported");
		}

		/*
		 Method not implemented -- doesn't really apply to arrays
		*/
        int IList.Add(object value)
		{
            throw new NotImplementedException("Operation not supported");
		}

        public bool IsFixedSize
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IList<ITEM_TYPE> Members

        public int IndexOf(ITEM_TYPE item)
        {
            throw new NotImplementedException("Operation not supported");
        }

        public void Insert(int index, ITEM_TYPE item)
        {
            throw new NotImplementedException("Operation not supported");
        }

        public void RemoveAt(int index)
        {
            throw new NotImplementedException("Operation not supported");
        }

        public ITEM_TYPE this[int index]
        {
            get
            {
                return Data[index];
            }
            set
            {
                // Setting an equal value does nothing, which avoids validation and change tracking
                // for a no-op.
                if (!EqualityComparer<ITEM_TYPE>.Default.Equals(Data[index], value))
                {
                    PreItemSet(index, value);
                    Data.SetValue(value, index);
                    PostItemSet(index, value);
                }
            }
        }

        #endregion

        #region ICollection Members

        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        int ICollection.Count
        {
            get
            {
                return Data.Length;
            }
        }

        public void CopyTo(Array array, int index)
        {
            System.Array.Copy(
                Data,
                0,
                array,
                index,
                Data.Length
                );
        }

        object ICollection.SyncRoot
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region ICollection<ITEM_TYPE> Members

        void ICollection<ITEM_TYPE>.Add(ITEM_TYPE item)
        {
            throw new NotImplementedException("Operation not supported");
        }

        void ICollection<ITEM_TYPE>.Clear()
        {
            throw new NotImplementedException("Operation not supported");
        }

        bool ICollection<ITEM_TYPE>.Contains(ITEM_TYPE item)
        {
            throw new NotImplementedException("Operation not supported");
        }

        public void CopyTo(ITEM_TYPE[] array, int arrayIndex)
        {
            System.Array.Copy(
                Data,
                0,
                array,
                arrayIndex,
                Data.Length
                );
        }

        public int Count
        {
            get 
            {
                return Data.Length;
            }
        }

        bool ICollection<ITEM_TYPE>.Remove(ITEM_TYPE item)
        {
            throw new NotImplementedException("Operation not supported");
        }

        #endregion

        #region IEnumerable<ITEM_TYPE> Members

        IEnumerator<ITEM_TYPE> IEnumerable<ITEM_TYPE>.GetEnumerator()
        {
            return ((IEnumerable<ITEM_TYPE>)Data).GetEnumerator();
        }

        #endregion

        #region ITracksChanges Members


        public override bool IsModified
        {
            get 
            {
                // A null snapshot means the array is unmodified. Once a snapshot exists, restoring
                // every item to its original value makes this false again.
                if (m_originalValues != null)
                {
                    for (int i = 0; i < Length; i++)
                    {
                        if (!EqualityComparer<ITEM_TYPE>.Default.Equals(m_originalValues[i], this[i]))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public override void ClearChangeList()
        {
            m_originalValues = null;
        }

        /// <summary>
        /// Always returns false, because changes are tracked only for the array as a whole.
        /// </summary>
        public override bool HasPropertyChanged(string propertyName)
        {
            return false;
        }

        public override void ChildPropertyIsChanging(string propertyName, ITracksChanges child)
        {
            // The snapshot is taken before the parent is notified, so it holds the values from
            // before the change.
            GrabOriginalValues();
            if (TrackChanges == true && Parent != null)
            {
                Parent.ChildPropertyIsChanging(ParentPropertyName, this);
            }
        }

        public override void ChildPropertyChanged(string propertyName, ITracksChanges child)
        {
            if (TrackChanges == true && Parent != null)
            {
                Parent.ChildPropertyChanged(ParentPropertyName, this);
            }
        }

        #endregion

        #region IRestorable Members

        protected override void UpdateChangeList(string propertyName, object currentValue, object newValue)
        {
            GrabOriginalValues();
        }

        protected void GrabOriginalValues()
        {
            // Only the first change is captured, so later changes keep comparing against the
            // original values. Nothing is captured while tracking is off.
            if (m_originalValues == null && TrackChanges == true)
            {
                m_originalValues = new ITEM_TYPE[Length];
                for (int i = 0; i < Length; i++)
                {
                    m_originalValues[i] = this[i];
                }
            }
        }
        #endregion

        #region IMergeable Members

        /// <summary>
        /// Merges in changes from a destination object.  This method will call Merge
        /// on any properties stored in the current object which are themselves
        /// ValidatingComponents.
        /// </summary>
        /// <param name="mergeFrom">The object containing changes to merge into the current
        /// object.  Throws a MergePropertyException with the name of the object if it
        /// is null or otherwise of an incorrect type.</param>
        /// <param name="throwIfMergeRequired">Validates that no changes are made to
        /// the current object, instead just reporting if there are any changes that need
        /// to be made.</param>
        public override void Merge(object mergeFrom, bool throwIfMergeRequired)
        {
            PrimitiveOwnedArray<ITEM_TYPE> mergeFromArray = mergeFrom as PrimitiveOwnedArray<ITEM_TYPE>;

            if (mergeFromArray == null)
            {
                throw new MergePropertyException("PrimitiveOwnedArray<>", "none", this, null);
            }

            // Arrays must have the same length to merge item by item. Any mismatch, or a source of
            // the wrong type, throws.
            if (Length != mergeFromArray.Length)
            {
                throw new MergePropertyException("PrimitiveOwnedArray<>", "none", this, null);
            }

            bool hasOriginalValues = m_originalValues != null;
            ITEM_TYPE[] originalValues = m_originalValues;
            // With no snapshot here, the source's values serve as the baseline, and the false flag
            // tells MergeHelper there is no real original.
            if (hasOriginalValues == false)
            {
                originalValues = mergeFromArray.Data;
            }

            for (int i = 0; i < Length; i++)
            {
                switch (MergeHelper.Merge(hasOriginalValues, originalValues[i], mergeFromArray[i], this[i], throwIfMergeRequired))
                {
                    case MergeAction.ReplaceCurrentValue:
                        {
                            // Goes through the typed indexer, so each merged item is validated and
                            // change-tracked like a normal set.
                            this[i] = mergeFromArray[i];
                            break;
                        }

                    case MergeAction.Conflict:
                        {
                            // A conflict on any item aborts the merge, leaving the items before it
                            // already merged.
                            throw new MergePropertyException("PrimitiveOwnedArray<>", "none", this, null);
                        }
                }
            }
        }
		#endregion

	}

}
