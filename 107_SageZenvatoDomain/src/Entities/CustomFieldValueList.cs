/*
 * Presents the enabled entries of a wrapped array of custom field strings as a list of
 * CustomFieldValue objects, each tied to its slot in that array and labelled from the matching
 * field definition. Disabled definitions are skipped, so a position in this list need not equal
 * the slot number. The generic and non-generic list members both forward to one keyed list; the
 * non-generic ones cast to CustomFieldValue and quietly ignore any other type. The size limit
 * comes from the wrapped array's count, captured once at construction.
 */
#region using statements

using System;
using System.Collections.Generic;
using System.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

#endregion

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// This object is used to present a sparse list of custom field values.
    /// </summary>
    public class CustomFieldValueList : IList<CustomFieldValue>, IList
    {
        #region Members

        /// <summary>
        /// Keyed store holding the enabled values in definition order; every list member reads or
        /// changes it.
        /// </summary>
        private KeyedDataList<string, CustomFieldValue> m_customFieldList;
        /// <summary>
        /// Count of the wrapped array at construction; zero means no cap, any other value caps Add
        /// and turns Clear and Remove into no-ops.
        /// </summary>
        private int m_fixedSize;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomFieldValueList"/> class.
        /// </summary>
        /// <param name="owningCompany">The owning company.</param>
        /// <param name="wrappedCollection">The wrapped collection.</param>
        /// <param name="customFieldArray">The custom field array.</param>
        internal CustomFieldValueList(
            CompanyContext owningCompany,
            PrimitiveOwnedArray<string> wrappedCollection,
            Sage.Zenvato.DataAccess.CustomFieldData[] customFieldArray)
        {
            m_customFieldList = new KeyedDataList<string, CustomFieldValue>();

            // Captured once, so later changes to the wrapped array's count do not move the cap.
            m_fixedSize = wrappedCollection.Count;

            // The loop index is the slot handed to each value, so definition i maps to wrapped
            // element i. Example: definitions 0 and 2 enabled and 1 disabled gives two values, at
            // list positions 0 and 1, pointing at slots 0 and 2.
            for (int loop = 0; loop < customFieldArray.Length; loop++)
            {
                if (customFieldArray[loop].Enabled)
                {
                    m_customFieldList.Add(new CustomFieldValue(wrappedCollection, loop, customFieldArray[loop].Label));
                }
            }
        }

        #endregion

        #region IList<CustomFieldValue> Members

        #region Public Members

        public int IndexOf(CustomFieldValue item)
        {
            return m_customFieldList.IndexOf(item);
        }

        public void Insert(int index, CustomFieldValue item)
        {
            m_customFieldList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            m_customFieldList.RemoveAt(index);
        }

        public CustomFieldValue this[int index]
        {
            get
            {
                return m_customFieldList[index];
            }
            set
            {
                m_customFieldList[index] = value;
            }
        }

        #endregion

        #region ICollection<CustomFieldValue> Members

        public void Add(CustomFieldValue item)
        {
            // Adds past the cap are dropped without an exception. Example: a fixed size of 5 with
            // 5 values already held means the new item is ignored.
            if (!IsFixedSize || m_customFieldList.Count < m_fixedSize)
            {
                m_customFieldList.Add(item);
            }
        }

        public void Clear()
        {
            // With a fixed size the list keeps its contents and Clear returns without effect.
            if (!IsFixedSize)
            {
                m_customFieldList.Clear();
            }
        }

        public bool Contains(CustomFieldValue item)
        {
            return m_customFieldList.Contains(item);
        }

        public void CopyTo(CustomFieldValue[] array, int arrayIndex)
        {
            m_customFieldList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_customFieldList.Count; }
        }

        public bool IsReadOnly
        {
            get { return m_customFieldList.IsReadOnly; }
        }

        public bool Remove(CustomFieldValue item)
        {
            // The short-circuit means a fixed-size list removes nothing and reports false, even
            // when the item is present.
            return !IsFixedSize && m_customFieldList.Remove(item);
        }

        #endregion

        #region IEnumerable<CustomFieldValue> Members

        public IEnumerator<CustomFieldValue> GetEnumerator()
        {
            return m_customFieldList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #endregion

        #region IList, ICollection, IEnumerable Members
        
        #region Public Members

        public int Add(object value)
        {
            CustomFieldValue value2 = value as CustomFieldValue;
            if (value2 != null)
            {
                int count = m_customFieldList.Count;
                // Goes through the typed Add so the size cap applies; comparing counts afterwards
                // tells whether the item was taken.
                Add(value2); 
                // Returns the index of the new item, or -1 when the add was skipped.
                return m_customFieldList.Count > count ? count : -1;
            }
            else
            {
                return -1;
            }
        }

        public bool Contains(object value)
        {
            CustomFieldValue value2 = value as CustomFieldValue;
            // A null or non-CustomFieldValue argument yields false rather than an exception.
            return value2 != null && Contains(value2);
        }

        public int IndexOf(object value)
        {
            CustomFieldValue value2 = value as CustomFieldValue;
            if (value2 != null)
            {
                return IndexOf(value2);
            }
            else
            {
                return -1;
            }
        }

        public void Insert(int index, object value)
        {
            CustomFieldValue value2 = value as CustomFieldValue;
            // Values of other types are ignored silently, leaving the list unchanged.
            if (value2 != null)
            {
                Insert(index, value2);
            }
        }

        public bool IsFixedSize
        {
            // Follows the wrapped array's captured count, not the number of values currently held.
            get { return m_fixedSize > 0; }
        }

        public void Remove(object value)
        {
            CustomFieldValue value2 = value as CustomFieldValue;
            if (value2 != null)
            {
                Remove(value2);
            }
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // Assigning a value of another type through the non-generic indexer leaves the
                // entry unchanged.
                CustomFieldValue value2 = value as CustomFieldValue;
                if (value2 != null)
                {
                    this[index] = value2;
                }
            }
        }

        public void CopyTo(Array array, int index)
        {
            // Only the typed CopyTo works; this overload and the synchronization members below
            // always throw NotSupportedException.
            throw new NotSupportedException("Method not supported"); 
        }

        public bool IsSynchronized
        {
            get { throw new NotSupportedException("Property not supported"); }
        }

        public object SyncRoot
        {
            get { throw new NotSupportedException("Property not supported"); }
        }

        #endregion

        #endregion
    }
}
