/*
 * Presents a DataTable's rows as a read-only IBasicList and binding list: the indexer, Count,
 * enumeration and synchronization members pass through to the table's Rows collection, while
 * sorting, searching, editing and copying members throw. The wrapper holds the caller's table
 * itself and disposes it from its finalizer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Wraps a DataTable in an IBasicList
	/// </summary>
	/// <example>IBasicList list = new BasicListDataTableWrapper(my_table);</example>
	public class BasicListDataTableWrapper : IBasicList, ICloneable
	{
		private DataTable m_table;

		public BasicListDataTableWrapper(DataTable table)
		{
			m_table = table;
		}

		/// <summary>
		/// Disposing here ties the table's lifetime to the wrapper's; clones made by Clone share
		/// the same table, so each clone's finalizer disposes it as well.
		/// </summary>
		~BasicListDataTableWrapper()
		{
			if (null != m_table)
			{
				m_table.Dispose();
				m_table = null;   
			}
		}
		
		public DataTable DataTable
		{
			get { return m_table; }
		}

		#region IBasicList Members

		/// <summary>
		/// Every IBasicList member throws, so callers cannot sort or edit ranges through this type.
		/// </summary>
		public void Sort(IComparer comparer)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Sort(List<KeyValuePair<System.ComponentModel.PropertyDescriptor, PropertySortDirection>> sortOrders)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void RemoveRange(int index, int count)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void AddRange(IEnumerable collection)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
		#region IList Members

		/// <summary>
		/// IsFixedSize is false while IsReadOnly is true; together with the Allow flags below,
		/// binding code sees a list it may not edit.
		/// </summary>
		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public object this[int index]
		{
			// Returns the DataRow at that position; an out-of-range index fails inside the table's
			// row collection.
			get { return m_table.Rows[index]; }
			set { throw new Exception("The method or operation is not implemented."); }
		}

		public int Add(object value)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Clear()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool Contains(object value)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int IndexOf(object value)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Insert(int index, object value)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Remove(object value)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void RemoveAt(int index)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
		#region ICollection Members

		public int Count
		{
			get { return m_table.Rows.Count; }
		}

		public bool IsSynchronized
		{
			get { return m_table.Rows.IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return m_table.Rows.SyncRoot; }
		}

		public void CopyTo(Array array, int index)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
		#region IEnumerable Members

		/// <summary>
		/// Yields DataRow objects in the table's row order, matching the indexer.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return m_table.Rows.GetEnumerator();
		}

		#endregion
		#region IBindingList Members

		public bool AllowEdit
		{
			get { return false; }
		}

		public bool AllowNew
		{
			get { return false; }
		}

		public bool AllowRemove
		{
			get { return false; }
		}

		public bool SupportsChangeNotification
		{
			// ListChanged fires only when OnListChanged is called, for example by a subclass; this
			// class does not relay edits made to the table.
			get { return true; }
		}

		public bool SupportsSearching
		{
			get { return false; }
		}

		public bool SupportsSorting
		{
			get { return false;  }
		}

		public event ListChangedEventHandler ListChanged;

		protected virtual void OnListChanged(ListChangedEventArgs e)
		{
			// Copying the delegate first keeps a subscriber removed on another thread between the
			// check and the call from causing a null invocation.
			ListChangedEventHandler handler = ListChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}		

		public void AddIndex(PropertyDescriptor property)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public object AddNew()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int Find(PropertyDescriptor property, object key)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Unlike the Supports flags, these sort getters throw rather than returning a default.
		/// </summary>
		public bool IsSorted
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		public void RemoveIndex(PropertyDescriptor property)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void RemoveSort()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public ListSortDirection SortDirection
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		public PropertyDescriptor SortProperty
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		#endregion
		# region Cloneable Members
		public object Clone()
		{
			// A shallow copy: the clone refers to the same DataTable rather than a copy of it.
			return this.MemberwiseClone();
		}
		#endregion
	}
}
