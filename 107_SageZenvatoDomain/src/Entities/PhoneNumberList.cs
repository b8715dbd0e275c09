using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Thin wrapper over a List; only adding, inserting, indexing, IndexOf, Count and enumeration
    /// work, and every other member throws NotImplementedException.
    /// </summary>
    public class PhoneNumberList : IList<PhoneNumber>
    {
	   /// <summary>
	   /// Initialize an instance of the list.
	   /// </summary>
	   /// <param name="owningContext">The context to which this list applies.</param>
	   public PhoneNumberList(CompanyContext owningContext)
	   {
	   }

	   /// <summary>
	   /// Initial capacity of 3 is only a sizing hint; the list grows past it as items are added.
	   /// </summary>
	   private List<PhoneNumber> m_list = new List<PhoneNumber>(3);

	   #region IList implementation

	   /// <summary>
	   /// Find the index of an item in the list.
	   /// </summary>
	   /// <param name="item">An instance of the item to find.</param>
	   /// <returns>The index of the item in the list, or <c>-1</c> if the item does not exist in the list.</returns>
            /// <exception>No exceptions explicitly thrown.</exception>
	   public int IndexOf(PhoneNumber item)
	   {
		// Uses List equality, so the result depends on how PhoneNumber defines Equals; -1 when
		// absent.
		return m_list.IndexOf(item);
	   }

	   /// <summary>
	   /// Insert an item at a specified index in the list.
	   /// </summary>
	   /// <param name="index">The index at which insert the item.</param>
	   /// <param name="item">The instance of the item to insert.</param>
            /// <exception>No exceptions explicitly thrown.</exception>
	   public void Insert(int index, PhoneNumber item)
	   {
		// An index below 0 or above Count throws ArgumentOutOfRangeException from the inner List;
		// index equal to Count appends.
		m_list.Insert(index, item);
	   }

	   /// <summary>
	   /// Remove an item at a specified index from this list.
	   /// </summary>
	   /// <param name="index">The index of the item to remove.</param>
            /// <exception cref="System.NotImplementedException">This method should never get called, so take whatever action you want.</exception>
	   public void RemoveAt(int index)
	   {
		// Items cannot be removed by position; any caller doing so gets an exception.
		throw new NotImplementedException();
	   }

	   /// <summary>
	   /// Provide a way of accessing an item from this list using an indexer.
	   /// </summary>
	   public PhoneNumber this[int index]
	   {
		get
		{
			// Out-of-range indexes throw ArgumentOutOfRangeException from the inner List; setting
			// never changes Count.
			return m_list[index];
		}
		set
		{
			m_list[index] = value;
		}
	   }

	   #endregion

	   #region ICollection implementation

	   /// <summary>
	   /// Add an item to the list.
	   /// </summary>
	   /// <param name="item">The instance of the item to add.</param>
            /// <exception>No exceptions explicitly thrown.</exception>
	   public void Add(PhoneNumber item)
	   {
		m_list.Add(item);
	   }

	   /// <summary>
	   /// Clear the list.
	   /// </summary>
            /// <exception cref="System.NotImplementedException">This method should never get called, so take whatever action you want.</exception>
	   public void Clear()
	   {
		// The list cannot be emptied; once filled it only grows.
		throw new NotImplementedException();
	   }

	   /// <summary>
	   /// Check whether the list contains a particular item.
	   /// </summary>
	   /// <param name="item">Specifies an instance of an item.</param>
	   /// <returns>True if the list contains the item, false otherwise.</returns>
            /// <exception cref="System.NotImplementedException">This method should never get called, so take whatever action you want.</exception>
	   public bool Contains(PhoneNumber item)
	   {
		// Membership checks throw here even though IndexOf works; callers can test IndexOf(item)
		// >= 0 instead.
		throw new NotImplementedException();
	   }

	   /// <summary>
	   /// Copy items from this list to an array.
	   /// </summary>
	   /// <param name="array">Specifies the array to which to copy items.</param>
	   /// <param name="arrayIndex">Specifies the index into the array at which to begin copying items.</param>
            /// <exception cref="System.NotImplementedException">This method should never get called, so take whatever action you want.</exception>
	   public void CopyTo(PhoneNumber[] array, int arrayIndex)
	   {
		// Because CopyTo throws, LINQ or constructors that copy through ICollection<T>, such as
		// ToList or ToArray, may fail on this list.
		throw new NotImplementedException();
	   }

	   /// <summary>
	   /// Get the number of items in the list.
	   /// </summary>
            /// <exception>No exceptions explicitly thrown.</exception>
	   public int Count
	   {
		get
		{
			return m_list.Count;
		}
	   }

	   /// <summary>
	   /// Get a value indicating whether the list is read only (true) or writable (false).
	   /// </summary>
            /// <exception cref="System.NotImplementedException">This method should never get called, so take whatever action you want.</exception>
	   public bool IsReadOnly
	   {
		get
		{
			// Throws rather than answering, so code that checks IsReadOnly before writing fails
			// here.
			throw new NotImplementedException();
		}
	   }

	   /// <summary>
	   /// Remove an item from the list.
	   /// </summary>
	   /// <param name="item">Specifies an instance of an item.</param>
	   /// <returns>True if the item is removed, false if the item is not removed from the list.</returns>
            /// <exception cref="System.NotImplementedException">This method should never get called, so take whatever action you want.</exception>
	   public bool Remove(PhoneNumber item)
	   {
		// Removing by item throws; the list offers no way to remove an entry.
		throw new NotImplementedException();
	   }

	   #endregion

       #region IEnumerable<T>

	   /// <summary>
	   /// Get an enumerator for all of the items in this list.
	   /// </summary>
                /// <returns> An iterator object for all of the items in the list.</returns>
                /// <exception>No exceptions explicitly thrown.</exception>
        public IEnumerator<PhoneNumber> GetEnumerator()
        {
            // The List enumerator is boxed as IEnumerator<PhoneNumber>, so the cast always
            // succeeds and never yields null; changing the list during enumeration throws.
            return m_list.GetEnumerator();
        }

	   #endregion

	   #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic enumeration reuses the generic enumerator so both walk the same items.
            return GetEnumerator();
        }

	   #endregion
    }
}
