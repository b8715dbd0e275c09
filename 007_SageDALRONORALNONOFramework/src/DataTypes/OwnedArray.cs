using System;
using System.Collections;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// OwnedArray defines a ValidatingComponent class which exposes
    /// arrays to be included in higher level ValidatingComponents.
    /// </summary>
    public abstract class OwnedArray : ValidatingComponent, IList
    {
        /// <summary>
        /// Subclasses provide the backing array. Every length, bound and item access below goes
        /// through it.
        /// </summary>
        protected abstract Array ArrayData
        {
            get;
        }

        /// <summary>
        /// Constructor. Creates an OwnedArray enclosing a ValidatingComponent[]
        /// array.
        /// </summary>
        protected OwnedArray(ITracksChanges parent, string propertyName)
            : base(parent, propertyName)
        {
        }

        /// <summary>
        /// Returns the number of items in the internal array
        /// </summary>
        public int Length
        {
            get
            {
                return ArrayData.Length;
            }
        }

        /// <summary>
        /// Returns the rank (dimensions) of the internal array
        /// </summary>
        public int Rank
        {
            get
            {
                return ArrayData.Rank;
            }
        }

        /// <summary>
        /// Throws, so any subclass that may be cloned has to override this.
        /// </summary>
        public override object Clone()
        {
            throw new NotImplementedException("Sub-classes of OwnedArray MUST override Clone");
        }

        public int GetLength(int dimension)
        {
            return ArrayData.GetLength(dimension);
        }

        public int GetUpperBound(int dimension)
        {
            return ArrayData.GetUpperBound(dimension);
        }

        public int GetLowerBound(int dimension)
        {
            return ArrayData.GetLowerBound(dimension);
        }

        /// <summary>
        /// Items need no deep copy for validation, so the proposed value is passed through as it
        /// is.
        /// </summary>
        protected override object CreateValidationClone(string propertyName, object value)
        {
            return value;
        }

        protected virtual void PreItemSet(int index, object value)
        {
            object currentValue = ArrayData.GetValue(index);
            // Item names take the form "Item" plus the index, for example "Item3", and this is how
            // per-item changes are reported.
            base.PrePropertySet("Item" + index.ToString(), currentValue, value);

            // An update to an OwnArray element means the ValidatingComponent that
            // owns it has effectively been modified
            if (Parent != null)
            {
                // The owning component validates this as a change to the property that holds the
                // array.
                Parent.ValidateForPropertySet(ParentPropertyName, value);
            }
        }

        protected virtual void PostItemSet(int index, object value)
        {
            PostPropertySet("Item" + index.ToString(), value);
        }

        /// <summary>
        /// Left empty so that item sets record no change-list entries at this level.
        /// </summary>
        protected override void UpdateChangeList(string propertyName, object currentValue, object newValue)
        {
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
            get
            {
                return ArrayData.GetValue(index);
            }
            set
            {
                /*
                 * This is called on set of a new value
                 */
                object currentValue = ArrayData.GetValue(index);

                // This is a reference comparison on boxed objects, so two equal boxed values still
                // count as different and trigger validation.
                if (currentValue != value) // Values not equal, must update item
                {
                    this.PreItemSet(index, value);
                    // Validation runs before the array is written, so if PreItemSet throws, the
                    // item stays unchanged.
                    ArrayData.SetValue(value, index);
                    this.PostItemSet(index, value);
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
        public void Clear()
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

        /// <summary>
        /// The size is fixed, so every IList member that would add or remove an item throws.
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                return true;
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
                return ArrayData.Length;
            }
        }

        public void CopyTo(Array array, int index)
        {
            Array.Copy(
                this.ArrayData,
                0,
                array,
                index,
                this.ArrayData.Length
                );
        }

        /// <summary>
        /// Returns null, so callers cannot lock on this collection through SyncRoot.
        /// </summary>
        object ICollection.SyncRoot
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region IEnumerable Members

        public virtual IEnumerator GetEnumerator()
        {
            return ArrayData.GetEnumerator();
        }

        #endregion
    }
}
