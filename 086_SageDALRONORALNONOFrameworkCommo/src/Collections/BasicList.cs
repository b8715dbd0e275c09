using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.Common.Collections
{
    #region BasicList<T>
	/// <summary>
	/// General purpose optimized collection class
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
    public class BasicList<T> : BindingList<T>, IBasicList, ICloneable
    {
        #region Private:
        private bool m_isSorted;
        #endregion

        #region Constructors:
        public BasicList()
        {
            // AllowNew is false, so bound grids do not offer a new-row entry.
            this.AllowNew = false;
            this.AllowEdit = true;
            this.m_isSorted = false;
        }
        #endregion

        #region Public methods:

        /// <summary>
        /// Indicates whether the list has been sorted
        /// </summary>
        /// <returns></returns>
        public bool IsSorted
        {
            get
            {
            	return m_isSorted; 
            }
        }
        
        /// <summary>
        /// Sorts with the default comparer but neither sets IsSorted nor raises ListChanged, so
        /// bound controls are not refreshed.
        /// </summary>
        public void Sort()
        {
            (this.Items as List<T>).Sort();
        }

        /// <summary>
        /// Sort the collection with the given comparer (weak typed)
        /// </summary>
        /// <remarks>
        /// A weak type comparer should throw an <see cref="System.InvalidCastException" /> 
        /// if the given objects not of the expected type.
        /// </remarks>
        /// <exception cref="System.InvalidOperationException">Thrown if the comparers Compare(object, object)
        /// is coming up with an exception</exception>
        /// <exception cref="System.InvalidCastException">Thrown if the comparer does not match the stored objects.
        /// No sorting will be performed.</exception>
        /// <param name="comparer"></param>
        public void Sort(IComparer comparer)
        {
            // Uses the element type T as the generic argument.
            Type[] genArgs = new Type[] { typeof(T) };
            // Wraps the non-generic comparer so that elements are compared as T; a comparer that
            // does not fit the items throws while sorting.
            Type converterType = typeof(ComparerConverter<>).MakeGenericType(genArgs);
            IComparer<T> converter = Activator.CreateInstance(converterType, comparer) as IComparer<T>;
            this.Sort(converter);
        }

        /// <summary>
        /// Sort with a unique comparer instance (if needed)
        /// </summary>
        /// <param name="comparer"></param>
        public void Sort(IComparer<T> comparer)
        {
            // A null comparer falls back to Comparer<T>.Default.
            this.ApplySortInternal(comparer);
        }

        /// <summary>
        /// Sort with the given comparison method
        /// </summary>
        /// <param name="comparison"></param>
        public void Sort(Comparison<T> comparison)
        {
            this.ApplySortInternal(comparison);
        }
        
		/// <summary>
		/// Sort the list with the given sortOrders 
		/// </summary>
		/// <param name="sortOrders"></param>
        public void Sort(List<KeyValuePair<PropertyDescriptor, PropertySortDirection>> sortOrders)
        {
        	// Only the first sort order is applied; the others are ignored, and an empty list does
        	// nothing.
        	if (0 < sortOrders.Count)
        	{
        		PropertyDescriptor prop = sortOrders[0].Key;
        		bool descending = (sortOrders[0].Value == PropertySortDirection.Descending);
        		this.ApplySortInternal(delegate(T x, T y)
        		{
        			int result = Comparer.Default.Compare(prop.GetValue(x), prop.GetValue(y));
        			return descending ? -result : result;
        		});
        	}
        }

        /// <summary>
        /// Appends the elements of the specified collection to the end of the list.
        /// </summary>
        /// <param name="collection"></param>
        public void AddRange(IEnumerable collection)
        {
            if (collection == null)
            {
                return;
            }
            // Each item goes through IList.Add, so items of the wrong type throw and each add
            // raises its own ListChanged.
            foreach (Object obj in collection)
            {
                ((IList)this).Add(obj);
            }
        }

        /// <summary>
        /// Appends the elements of the specified collection to the end of the list.
        /// </summary>
        /// <param name="collection"></param>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                return;
            }
            // Adds straight to the inner list, so no ListChanged is raised and bound controls are
            // not told.
            List<T> list = this.Items as List<T>;
            if (list != null)
            {
                list.AddRange(collection);
            }
        }

        /// <summary>
        /// Removes the specified range of element from the collection.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public void RemoveRange(int index, int count)
        {
            List<T> list = this.Items as List<T>;
            if (list != null)
            {
                // Removes from the inner list without notification; an out-of-range index or count
                // throws as in List<T>.
                list.RemoveRange(index, count);
            }
        }

        /// <summary>
        /// Returns an array of the items of the collection.
        /// </summary>
        public T[] ToArray()
        {
            List<T> list = this.Items as List<T>;
            if (list != null)
            {
                return list.ToArray();
            }
            // Null only if Items is not a List<T>.
            return null;
        }

        #endregion

        #region Methods overridden from object:
        //=========================================================================
        // Method   : Equals
        // Purpose  : Compares two lists on matching length ans equality of 
        //            objects stored at each index. The objects are compared
        //            using the Equals() method of the object stored.
        //-------------------------------------------------------------------------
        public override bool Equals(Object obj)
        {
            // Return false if null object
            if (obj == null)
            {
                return false;
            }

            // Return false if not of this type
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            // The exact-type check above makes this cast valid.
            BasicList<T> other = (BasicList<T>)obj;

            // Return false of count differes
            if (this.Count != other.Count)
            {
                return false;
            }

            // No iterate through and compare
            for (int i = 0; i < this.Count; i++)
            {
                // Calls Equals on this list's item, so a null element throws
                // NullReferenceException.
                if (!(this[i].Equals(other[i])))
                {
                    return false;
                }
            }

            // Everything seems to match    
            return true;
        }

        //=========================================================================
        // Method   : GetHashCode
        // Purpose  : Overridden from object. Returns the base hash code.
        //-------------------------------------------------------------------------
        public override int GetHashCode()
        {
            // Uses the base hash, so two lists that are Equals may still have different hash
            // codes.
            return base.GetHashCode();
        }
        #endregion

        #region Methods supporting Clone() method:
        //=========================================================================
        // Method   : MakeCopyOf
        // Purpose  : Returns a copy of the given object. Checks the object for
        //            ICloneable and uses it to copy the given object. If object
        //            does not implement ICloneable, throws an exception.
        //-------------------------------------------------------------------------
        public static Object MakeCopyOf(Object obj)
        {
            // If the object is a value type just return it, since the boxed
            // value is already a copy
            if (obj.GetType().IsValueType)
            {
                // A boxed value type is already an independent copy; a struct holding references
                // still shares them.
                return obj;
            }

            // Check if the object is ICloneable, if so clone it
            ICloneable cloneMe = obj as ICloneable;
            // A null obj has already thrown at GetType above.
            if (obj is ICloneable == false)
            {
                throw new FrameworkException("object in BasicList is not Cloneable");
            }
            return cloneMe.Clone();
        }

        //=========================================================================
        // Method   : Clone
        // Purpose  : Method used to clone collection objects. Clones the object
        //            by making copies of items stored in the list and storing
        //            them in a newly created object.
        //-------------------------------------------------------------------------
        public virtual Object Clone()
        {
            // Always makes a plain BasicList<T>, so a derived type is lost unless Clone is
            // overridden.
            BasicList<T> newCopy = new BasicList<T>();
            this.CopyTo(newCopy); // copy object
            return newCopy;
        }

        //=========================================================================
        // Method   : CopyTo
        // Purpose  : Method used to clone collection objects. This method accepts
        //            an object as an argument and loops through the current 
        //            object and copies each member into the object passed as an
        //            argument.
        //-------------------------------------------------------------------------
        public virtual void CopyTo(BasicList<T> list)
        {
            using (IEnumerator<T> iter = this.GetEnumerator())
            {
                while (iter.MoveNext())
                {
                    // Make a copy of the current item
                    T copy = (T)MakeCopyOf(iter.Current);

                    // Add the copy into the list
                    list.Add(copy);
                }
            }
        }
        #endregion

        #region Methods overridden from BindingList to support sorting and searching:
        //=========================================================================
        // Method   : SupportsSortingCore
        // Purpose  : A value indicating whether items can be sorted by 
        //            ApplySortingCore.
        //-------------------------------------------------------------------------
        protected override bool SupportsSortingCore
        {
        	// Reports no designer sorting, so grid header clicks do not sort even though the Sort
        	// methods do.
        	get { return false; }
        }
        
         //=========================================================================
         // Method   : SupportsSearchingCore
         // Purpose  : A value indicating whether items can be retrieved by Find
         //            methods.
         //-------------------------------------------------------------------------
         protected override bool SupportsSearchingCore
         {
         	get 
         	{        		
                return false;
        	}	 
         }

        //=========================================================================
        // Method   : SupportsChangeNotification
        // Purpose  : This flag defines weather ListChanged event is raised or not
        //            when ListChangedType.ItemChanged event is reported.
        //-------------------------------------------------------------------------
        protected override bool SupportsChangeNotificationCore
        {
            get { return true; }
        }

        //=========================================================================
        // Method   : IsSorted
        // Purpose  : A value indicating whether the list is sorted.  
        //-------------------------------------------------------------------------
        protected override bool IsSortedCore
        {
            // Set by ApplySortInternal and never reset, so it stays true after later adds or
            // edits.
            get { return m_isSorted; }
        }

        private void ApplySortInternal(Comparison<T> comparison)
        {
            if (comparison == null)
            {
                throw new ArgumentNullException("The comparison parameter must be a valid object instance.");
            }

            List<T> list = this.Items as List<T>;
            if (list != null)
            {
                // List.Sort is not stable: items that compare equal may change their relative
                // order.
                list.Sort(comparison);
                m_isSorted = true;
                // A Reset with index -1 tells bound controls to reload the whole list after
                // reordering.
                this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// A null comparer falls back to Comparer&lt;T&gt;.Default, which throws during sorting if
        /// T is not comparable.
        /// </summary>
        private void ApplySortInternal(IComparer<T> comparer)
        {
            if (comparer == null) comparer = Comparer<T>.Default;
            this.ApplySortInternal(new Comparison<T>(comparer.Compare));
        }
        #endregion none
    }
	#endregion
}
