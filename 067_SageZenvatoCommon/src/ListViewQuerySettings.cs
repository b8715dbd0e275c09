using System;
using System.Collections.Generic;
using System.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Data container for holding search information
    /// </summary>
    public class ListViewQuerySettings : QuerySettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewQuerySettings()
        {
        }

        /// <summary>
        /// The primary field to sort by
        /// </summary>
        public ListViewQuerySortSettings PrimarySort
        {
            set { this.m_primarySort = value; }
            get { return this.m_primarySort; }
        }

        /// <summary>
        /// The secondary field to sort by
        /// </summary>
        public ListViewQuerySortSettings SecondarySort
        {
            set { this.m_secondarySort = value; }
            get { return this.m_secondarySort; }
        }

        /// <summary>
        /// All the filters
        /// </summary>
        public ListViewQueryFilterContainer Filters
        {
            set { this.m_filter = value; }
            get { return this.m_filter; }
        }

        /// <summary>
        /// The data for the tree/list groupings
        /// </summary>
        public object RuntimeData
        {
            set { this.m_runtimeData = value; }
            get { return this.m_runtimeData; }
        }

        /// <summary>
        /// The unique ID for the tree/list groups
        /// </summary>
        public string UniqueID
        {
            set { this.m_uniqueID = value; }
            get { return this.m_uniqueID; }
        }

        /// <summary>
        /// Starts as null, unlike the other members, which begin as empty objects.
        /// </summary>
        public ListViewQueryFilterSettings[] RelatedTrxMapKey
        {
            set { _relatedTrxMapKey = value; }
            get { return _relatedTrxMapKey; }
        }
        // Data members...
        ListViewQuerySortSettings m_primarySort = new ListViewQuerySortSettings();
        /// <summary>
        /// Both sorts start with an empty field name and ascending order, so they are not null
        /// unless a caller assigns null.
        /// </summary>
        ListViewQuerySortSettings m_secondarySort = new ListViewQuerySortSettings();
        /// <summary>
        /// Filters starts as an empty container, so callers can Add without a null check.
        /// </summary>
        ListViewQueryFilterContainer m_filter = new ListViewQueryFilterContainer();
        object m_runtimeData = null;
        /// <summary>
        /// UniqueID starts as an empty string, not null.
        /// </summary>
        string m_uniqueID = string.Empty;
        ListViewQueryFilterSettings[] _relatedTrxMapKey;
    }

    /// <summary>
    /// A single column sort order on a list view
    /// </summary>
    public class ListViewQuerySortSettings
    {
        /// <summary>
        /// Column to sort by
        /// </summary>
        public string FieldName
        {
            get
            {
                return this.m_fieldName;
            }
            set
            {
                this.m_fieldName = value;
            }
        }

        /// <summary>
        /// If true, sort list view ascending. If false, sort list view descending
        /// </summary>
        public bool AscendingSort
        {
            get
            {
                return this.m_isAscendingSort;
            }
            set
            {
                this.m_isAscendingSort = value;
            }
        }

        private string m_fieldName = string.Empty;
        /// <summary>
        /// A new sort sorts ascending until told otherwise.
        /// </summary>
        private bool m_isAscendingSort = true;
    }

    /// <summary>
    /// A single filter for a query
    /// </summary>
    public class ListViewQueryFilterSettings
    {
        /// <summary>
        /// Column to use for filtering
        /// </summary>
        public string FieldName
        {
            get
            {
                return this.m_fieldName;
            }
            set
            {
                this.m_fieldName = value;
            }
        }

        /// <summary>
        /// Query condition that should be used for filtering
        /// </summary>
        public string Condition
        {
            get
            {
                return this.m_condition;
            }
            set
            {
                this.m_condition = value;
            }
        }

        private string m_fieldName = string.Empty;
        /// <summary>
        /// With the parameterless constructor both fields are empty strings, not null.
        /// </summary>
        private string m_condition = string.Empty;
        public ListViewQueryFilterSettings()
        {
        }

        /// <summary>
        /// Goes through the setters. Null arguments are stored as given.
        /// </summary>
        public ListViewQueryFilterSettings(string fieldName, string condition)
        {
            FieldName = fieldName;
            Condition = condition;
        }
    }

    /// <summary>
    /// This class provides a typed container for a collection of filters and filter groups.
    /// </summary>
    public sealed class ListViewQueryFilterContainer : CollectionBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ListViewQueryFilterContainer()
        {
        }

        /// <summary>
        /// Indexer
        /// </summary>
        public ListViewQueryFilterSettings this[int index]
        {
            // The setter takes only single filters, although the same list may also hold groups.
            set { base.List[index] = value; }
            // Returns null when the slot holds a ListViewQueryFilterGroup. Use IsGroup and GetItem
            // to reach groups.
            get { return base.List[index] as ListViewQueryFilterSettings; }
        }

        /// <summary>
        /// Add a single filter
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public int Add(ListViewQueryFilterSettings col)
        {
            // Returns the new item's index, which equals the previous Count. CollectionBase
            // rejects a null item with ArgumentNullException.
            return List.Add(col);
        }

        /// <summary>
        /// Add a group of filters
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public int Add(ListViewQueryFilterGroup col)
        {
            // Groups and single filters share one list, so they share a single index sequence.
            return List.Add(col);
        }

        /// <summary>
        /// Get index
        /// </summary>
        public int IndexOf(ListViewQueryFilterSettings col)
        {
            // Returns -1 when the item is not present.
            return List.IndexOf(col);
        }

        /// <summary>
        /// Get index
        /// </summary>
        public int IndexOf(ListViewQueryFilterGroup col)
        {
            return List.IndexOf(col);
        }

        /// <summary>
        /// Insert a new filter
        /// </summary>
        /// <param name="index"></param>
        /// <param name="col"></param>
        public void Insert(int index, ListViewQueryFilterSettings col)
        {
            // Index may range from 0 to Count. Anything outside that throws
            // ArgumentOutOfRangeException.
            List.Insert(index, col);
        }

        /// <summary>
        /// Insert a new filter group
        /// </summary>
        /// <param name="index"></param>
        /// <param name="col"></param>
        public void Insert(int index, ListViewQueryFilterGroup col)
        {
            List.Insert(index, col);
        }

        /// <summary>
        /// Remove a filter
        /// </summary>
        /// <param name="col"></param>
        public void Remove(ListViewQueryFilterSettings col)
        {
            // CollectionBase throws ArgumentException when the item is not in the list, rather
            // than ignoring it.
            List.Remove(col);
        }

        /// <summary>
        /// Remove a filter group
        /// </summary>
        /// <param name="col"></param>
        public void Remove(ListViewQueryFilterGroup col)
        {
            List.Remove(col);
        }

        /// <summary>
        /// Does a filter exist
        /// </summary>
        public bool Contains(ListViewQueryFilterSettings col)
        {
            return List.Contains(col);
        }

        /// <summary>
        /// Does a filter group exist
        /// </summary>
        public bool Contains(ListViewQueryFilterGroup col)
        {
            return List.Contains(col);
        }

        /// <summary>
        /// Returns true if the index points to a filter group
        /// </summary>
        /// <param name="index"></param>
        /// <returns>True if index points to a filter group</returns>
        public bool IsGroup(int index)
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException instead of returning
            // false.
            return ((List[index] as ListViewQueryFilterGroup) != null);
        }

        /// <summary>
        /// Get the item at a given index
        /// </summary>
        /// <param name="index">Get item at this index</param>
        /// <returns>Item at the given index</returns>
        public Object GetItem(int index)
        {
            // The item is either a filter or a group. Check IsGroup before casting.
            return List[index];
        }
    }
}
