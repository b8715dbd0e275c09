using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;


namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// virtual grid controller provides support for data bound grid controls in virtual mode, a much higher performance mode
    /// </summary>
    public class VirtualGridController : IDisposable
    {
        private DataGridView m_dataGrid;
        private IBasicList m_DataSource;

        /// <summary>
        /// Maps DataPropertyName to PropertyDescriptor. It is cleared whenever the template or the
        /// data source changes.
        /// </summary>
        private Hashtable m_ColumnProperties = new Hashtable();
        private object m_DataObjectTemplate;

        private SafeDelegate m_ValueNeeded;
        private SafeDelegate m_FindRequested;
        private SafeDelegate m_SortRequested;
        private bool m_CaseSensitive;

        ///<summary>
        /// main constructor for the object
        ///</summary>
        ///<param name="grid">DataGridView that this controller will provide data and interactions for</param>
        public VirtualGridController(DataGridView grid)
        {
            m_dataGrid = grid;
            // In virtual mode the grid stores no cell values and asks CellValueNeeded for every
            // cell it shows, so this controller only has to keep the grid's row count equal to the
            // data source count.
            m_dataGrid.VirtualMode = true;
            m_dataGrid.CellValueNeeded += new DataGridViewCellValueEventHandler(m_dataGrid_CellValueNeeded);
        }

        #region IDisposable Members

        ~VirtualGridController()
        {
            // The finalizer path touches no managed objects.
            Dispose(false);
        }
        
        ///<summary>
        /// IDisposable interface inherited method
        ///</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ///<summary>
        /// internal IDisposable supporting method used to clean up the object and events
        ///</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_dataGrid != null)
                {
                    // A new delegate instance removes the earlier subscription because delegates
                    // compare equal on target and method.
                    m_dataGrid.CellValueNeeded -= new DataGridViewCellValueEventHandler(m_dataGrid_CellValueNeeded);
                    m_dataGrid = null;
                }

                if (m_DataObjectTemplate != null)
                {
                    IDisposable disposable = m_DataObjectTemplate as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                    disposable = null;
                }

                if (m_DataSource != null)
                {
                    m_DataSource.ListChanged -= new ListChangedEventHandler(m_DataSource_ListChanged);
                }
            }
        }
        #endregion


        #region Grid Event Handlers

        ///<summary>
        /// gets the value from the data source for the specified location
        ///</summary>
        ///<param name="sender">the sender of the event</param>
        ///<param name="e">event args to return the requested value</param>
        private void m_dataGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                // Monitor is re-entrant on the same thread. Find and SearchGrid hold this lock and
                // call back into this handler through GetValue without blocking themselves.
                Monitor.Enter(this);

                // Row indexes at or past Count are left untouched and ValueNeeded is not raised.
                if (m_DataSource != null
                    && e.RowIndex < m_DataSource.Count)
                {
                    object value = null;

                    PropertyDescriptor propDescriptor = 
                        GetPropertyDescriptor(m_dataGrid.Columns[e.ColumnIndex].DataPropertyName);
                    if (propDescriptor != null)
                    {
                        value = propDescriptor.GetValue(m_DataSource[e.RowIndex]);
                    }

                    // A null property value leaves e.Value as the grid supplied it.
                    if (value != null)
                    {
                        e.Value = value;
                    }

                    // allow others to modify the value used on this cell
                    VirtualGridControllerValueEventArgs args = new VirtualGridControllerValueEventArgs(m_DataSource[e.RowIndex], e.Value, e.ColumnIndex, e.RowIndex);
                    // Subscribers run after the property read, see its result, and may replace it.
                    // This happens even when the column maps to no property.
                    OnValueNeeded(args);
                    e.Value = args.Value;
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }


        ///<summary>
        /// event handler - subscribers can modify the value that the controller returns for the cell
        ///</summary>
        ///<param name="e">event args describing the cell whos value is being requested</param>
        protected virtual void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            // The local copy keeps a subscriber removed between the null check and the call from
            // causing a null invocation.
            SafeDelegate temp = m_ValueNeeded;
            if(temp != null)
                temp.Invoke(this, e);
        }

        #endregion


        #region Search Operations

        ///<summary>
        /// Sub classes can override this method to attempt a search first, and then fall to generic 'logic'
        ///</summary>
        ///<param name="e">event arguments</param>
        protected virtual void OnFindRequested(VirtualGridControllerSearchEventArgs e)
        {
            SafeDelegate temp = m_FindRequested;
            if (temp != null)
                temp.Invoke(this, e);
        }

        #endregion


        #region Sorting Operations

        ///<summary>
        /// Sub classes can override this method to attempt a sort first, and then fall to generic 'logic'
        ///</summary>
        ///<param name="e">event arguments</param>
        protected virtual void OnSortRequested(VirtualGridControllerSortEventArgs e)
        {
            SafeDelegate temp = m_SortRequested;
            if (temp != null)
                temp.Invoke(this, e);
        }

        #endregion


        #region datasource event handlers

        ///<summary>
        /// handles data source changes helping to keep the grid in sync with the underlying data source
        ///</summary>
        ///<param name="sender">event sender</param>
        ///<param name="e">event arguments</param>
        void m_DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                Monitor.Enter(this);
                
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                        // Rows are only added while the grid is shorter than the list. A virtual
                        // row carries no data, so a copy of row 0 placed at NewIndex just adds a
                        // slot. The first row has to come from a plain Add because InsertCopy
                        // needs an existing source row.
                        if (m_dataGrid.Rows.Count < m_DataSource.Count)
                        {
                            if (m_dataGrid.Rows.Count == 0)
                                m_dataGrid.Rows.Add();
                            else
                                m_dataGrid.Rows.InsertCopy(0, e.NewIndex);
                        }
                        break;

                    case ListChangedType.ItemDeleted:
                        if (m_dataGrid.Rows.Count > e.NewIndex)
                        {
                            m_dataGrid.Rows.RemoveAt(e.NewIndex);
                        }
                        break;

                    case ListChangedType.ItemMoved:
                        if (m_DataSource.Count > e.OldIndex
                            && m_DataSource.Count > e.NewIndex)
                        {
                            DataGridViewRow row = m_dataGrid.Rows[e.OldIndex].Clone() as DataGridViewRow;
                            m_dataGrid.Rows.RemoveAt(e.OldIndex);
                            m_dataGrid.Rows.Insert(e.NewIndex, row);
                        }
                        break;

                    case ListChangedType.Reset:
                        // Cleared first so no selection refers to rows that may be removed below.
                        m_dataGrid.ClearSelection();
                        if (m_DataSource != null)
                        {
                            if (m_dataGrid.Rows.Count == 0 && m_DataSource.Count > 0)
                                m_dataGrid.Rows.Add();

                            if (m_dataGrid.Rows.Count < m_DataSource.Count)
                            {
                                // AddCopies needs row 0 to exist as the template, which is why a
                                // single row is added above first. Example: 0 rows and Count 5
                                // gives Add to 1, then AddCopies(0, 4) to 5.
                                m_dataGrid.Rows.AddCopies(0, m_DataSource.Count - m_dataGrid.Rows.Count);
                            }
                            else
                            {
                                // Extra rows are trimmed from the end so the remaining row indexes
                                // keep matching list indexes.
                                while (m_dataGrid.Rows.Count > m_DataSource.Count)
                                {
                                    m_dataGrid.Rows.RemoveAt(m_dataGrid.Rows.Count - 1);
                                }
                            }
                        }
                        break;

                    case ListChangedType.ItemChanged:
                        //no need to do anything, the data grid will invalidate as necessary
                        break;
                }
                // Repainting after every change type makes the grid request the visible values
                // again.
                m_dataGrid.Invalidate();
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        #endregion


        #region Public Events

        ///<summary>
        /// event to allow a suscriber to override the value portion of a cell
        ///</summary>
        public event ValueNeededEventHander ValueNeeded
        {
            add { m_ValueNeeded = SafeDelegate.CombineUnique(m_ValueNeeded, value); }
            remove { m_ValueNeeded = SafeDelegate.Remove(m_ValueNeeded, value); }
        }

        ///<summary>
        /// event to allow a suscriber to override the search operation on a cell
        ///</summary>
        public event VirtualGridControllerSearchEventHandler FindRequested
        {
            add { m_FindRequested = SafeDelegate.CombineUnique(m_FindRequested, value); }
            remove { m_FindRequested = SafeDelegate.Remove(m_FindRequested, value); }
        }

        ///<summary>
        /// event to allow a suscriber to override the sort operation on a cell
        ///</summary>
        public event VirtualGridControllerSortEventHandler SortRequested
        {
            add { m_SortRequested = SafeDelegate.CombineUnique(m_SortRequested, value); }
            remove { m_SortRequested = SafeDelegate.Remove(m_SortRequested, value); }
        }
        #endregion

        #region Public Interface


        #region Sort/Selection Methods

        ///<summary>
        /// sorts the datasource (disconnected) by the specified columns (which should map to data source
        /// properties) with the specified sort directions
        ///</summary>
        ///<param name="keyColumnName">column whos values will be returned to allow for selection after sort operation</param>
        ///<param name="columnNames">list of column names for which you want to sort</param>
        ///<param name="sortDirections">list of directions that correspond to the column names provided</param>
        public void Sort(string keyColumnName, string[] columnNames, SortOrder[] sortDirections)
        {
            try
            {
                Monitor.Enter(this);

                if (m_DataSource != null
                    && m_DataSource.Count > 0)
                {
                    List<KeyValuePair<PropertyDescriptor, PropertySortDirection>> sortDef =
                        new List<KeyValuePair<PropertyDescriptor, PropertySortDirection>>();
                    // sortDirections needs at least columnNames.Length entries. Columns with
                    // SortOrder.None or without a matching property are dropped. Example:
                    // directions {Ascending, None} sort on the first column only.
                    for (int i = 0, j = columnNames.Length; i < j; i++)
                    {
                        PropertyDescriptor propDescriptor = GetPropertyDescriptor(m_dataGrid.Columns[columnNames[i]].DataPropertyName);
                        if (propDescriptor != null 
                            && sortDirections[i] != SortOrder.None)
                        {
                            sortDef.Add(
                                new KeyValuePair<PropertyDescriptor, PropertySortDirection>
                                    (propDescriptor, 
                                    (sortDirections[i] == SortOrder.Ascending)
                                        ?PropertySortDirection.Ascending
                                        :PropertySortDirection.Descending));
                        }
                    }
                    // If every column was dropped, nothing changes: selection, glyph and data all
                    // stay.
                    if (sortDef.Count > 0)
                    {
                        // save off the value(s) in key column in for the selected rows in the grid
                        // we will reselect them based on key column value again after the sort
                        object[] selValues = GetSelectedValues(keyColumnName);
                        // clear the selection so that when we resort and refresh we don't release
                        // cell value needed messages that are pointing to invalid data
                        m_dataGrid.ClearSelection();
                        // The sort glyph is set inside this block, before SelectItems runs below.
                        // Find then sees the new glyph and uses the binary search when the key
                        // column is also the first sort column. If Sort throws
                        // NotSupportedException, the glyph update is skipped, the old glyph stays,
                        // and reselection still runs.
                        try
                        {
                            VirtualGridControllerSortEventArgs args = new VirtualGridControllerSortEventArgs(sortDef);

                            // pass along the sort request - just in case a client doesn't want the 
                            // control to handle it for this instance - because just sorting won't do
                            OnSortRequested(args);

                            // The handler gets the same sortDef list instance that
                            // m_DataSource.Sort receives, so changes a handler makes to
                            // SortDefinition also change the default sort when handled stays
                            // false.
                            if (!args.handled)
                                m_DataSource.Sort(sortDef);

                            // place the sort glyph in the specified column to look right
                            if (columnNames.Length > 0)
                                ResetSortGlyph(m_dataGrid, m_dataGrid.Columns[columnNames[0]], sortDirections[0]);

                        }
                        catch (NotSupportedException)
                        {
                            // if the sort column is a non-property column (array or sub property) nothing
                            // to sort with - ignore
                        }

                        // re-select the original cells now that we have sorted the data
                        if (selValues != null)
                            SelectItems(keyColumnName, selValues);

                        // refresh the display
                        m_dataGrid.Invalidate();
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        ///<summary>
        /// sorts the datasource (disconnected) by the specified columns (which should map to data source
        /// properties) with the specified sort direction which will be applied to all columns
        ///</summary>
        ///<param name="keyColumnName">column whos values will be returned to allow for selection after sort operation</param>
        ///<param name="columnNames">list of column names for which you want to sort</param>
        ///<param name="sortDirection">direction to apply to all columns</param>
        public void Sort(string keyColumnName, string[] columnNames, SortOrder sortDirection)
        {
            // The same direction is applied to every column.
            SortOrder[] sortDirections = new SortOrder[columnNames.Length];
            for (int i = 0, j = sortDirections.Length; i < j; i++)
                sortDirections[i] = sortDirection;

            Sort(keyColumnName, columnNames, sortDirections);
        }

        ///<summary>
        /// sorts the datasource (disconnected) by the specified columns (which should map to data source
        /// properties) with the specified sort direction
        ///</summary>
        ///<param name="keyColumnName">column whos values will be returned to allow for selection after sort operation</param>
        ///<param name="column">name of the column to sort</param>
        ///<param name="sortDirection">direction to sort the column</param>
        public void Sort(string keyColumnName, string column, SortOrder sortDirection)
        {
            Sort(keyColumnName, new string[] { column }, new SortOrder[] { sortDirection });
        }

        ///<summary>
        /// gets the values in the specified columns from the selected rows at the time of this method call
        ///</summary>
        ///<param name="columnName">column name in the data grid to gather values from the selected rows</param>
        ///<returns>array of values</returns>
        public object[] GetSelectedValues(string columnName)
        {
            // Returns null, not an empty array, when nothing is selected. Sort relies on this to
            // skip reselection.
            object[] values = null;
            if (m_dataGrid.SelectedRows != null
                && m_dataGrid.SelectedRows.Count > 0)
            {
                values = new object[m_dataGrid.SelectedRows.Count];
                for (int i = 0, j = m_dataGrid.SelectedRows.Count; i < j; i++)
                {
                    // In virtual mode, reading the cell Value goes through CellValueNeeded.
                    values[i] = m_dataGrid.SelectedRows[i].Cells[columnName].Value;
                }
            }
            return values;
        }

        ///<summary>
        /// selects the rows in the datasource the match the list of specified values in the specified column name
        ///</summary>
        ///<param name="columnName">the column name to match</param>
        ///<param name="items">the values to match on for selection</param>
        public void SelectItems(string columnName, object[] items)
        {
            // Matches are added to the current selection. Nothing is deselected.
            if (items != null
                && items.Length > 0
                && m_DataSource != null
                && m_DataSource.Count > 0)
            {
                // select each item
                for (int i = 0, j = items.Length; i < j; i++)
                {
                    // Exact matches are searched from row 0, so for duplicate key values only the
                    // first row is selected.
                    int index;
                    // seek the item using the key column values and set the focus and be sure to select the item 
                    // to indicate the reselection has happened
                    if (Find(columnName, 0, items[i], false, out index) != null)
                    {
                        m_dataGrid.Rows[index].Selected = true;
                    }
                }
            }
        }

        ///<summary>
        /// given an item, will select it or the next matching value if no exect match for the value is found
        ///</summary>
        public object SelectItem(string columnName, object item, bool allowPartial)
        {
            object selectedValue = null;
            if (item != null
                && m_DataSource != null
                && m_DataSource.Count > 0)
            {
                if (m_dataGrid.SelectedRows != null)
                {
                    object boundVal = null;
                    foreach (DataGridViewRow row in m_dataGrid.SelectedRows)
                    {
                        // An already selected row with an exact match is preferred, so among
                        // duplicates the current row stays rather than jumping to the first one.
                        if (row.Index < m_DataSource.Count
                            && CompareElement(row.Index, columnName, item, false, out boundVal) == 0)
                        {
                            selectedValue = boundVal;
                            m_dataGrid.CurrentCell = row.Cells[columnName];
                            row.Selected = true;
                            break;
                        }
                    }
                }
                if (selectedValue == null)
                {
                    int rowIndex;
                    // Only this fallback allows partial matches.
                    selectedValue = Find(columnName, 0, item, allowPartial, out rowIndex);
                    if (selectedValue != null)
                    {
                        m_dataGrid.CurrentCell = m_dataGrid.Rows[rowIndex].Cells[columnName];
                        m_dataGrid.Rows[rowIndex].Selected = true;
                    }

                }
            }
            // A single-select grid is cleared when nothing matched. A multi-select grid keeps its
            // selection.
            if (selectedValue == null && !m_dataGrid.MultiSelect)
            {
                m_dataGrid.ClearSelection();
            }
            return selectedValue;
        }

        #endregion


        #region Find Operations

        ///<summary>
        /// finds the specified value in the data source (disconnected) in the specified column using the optimal search type
        /// (sorted column are binary searched while unsorted columns are sequencially searched)
        ///</summary>
        ///<param name="columnName">the column to search</param>
        ///<param name="startIndex">the index to start searching at in the data source</param>
        ///<param name="value">the value to find</param>
        ///<param name="allowPartial">allow search to continue if no exact match is found</param>
        ///<param name="rowIndex">the row index where the object was found</param>
        ///<returns>the value (from the datasource) where the object was found</returns>
        public object Find(string columnName, int startIndex, object value, bool allowPartial, out int rowIndex)
        {
            // Returns null with rowIndex -1 when the value is null or the source is null or empty.
            rowIndex = -1;
            object boundValue = null;
            try
            {
                Monitor.Enter(this);

                if (value != null
                    && m_DataSource != null
                    && m_DataSource.Count > 0)
                {
                    // Subscribers get only the searched column and a BeginsWith request.
                    VirtualGridControllerSearchEventArgs args =
                        new VirtualGridControllerSearchEventArgs(value, new DataGridViewColumn[] { m_dataGrid.Columns[columnName] }, VirtualGridControllerSearchType.BeginsWith, startIndex);
                    OnFindRequested(args);

                    if (args.handled)
                    {
                        rowIndex = args.resultRowIndex;
                        if (rowIndex > -1)
                        {
                            boundValue = GetValue(rowIndex, columnName);
                            // A subscriber's row is accepted for an exact search only if its
                            // string equals the searched string. Case is ignored unless
                            // CaseSensitive is set.
                            if (!allowPartial && String.Compare(boundValue.ToString(), value.ToString(), !CaseSensitive) != 0)
                                boundValue = null;
                        }
                    }
                    else
                    {
                        // determine if the datasource is sorted by this column in this direction
                        // if it is, the we must use a seperate algorithm/search to determine 
                        // proper location
                        bool useSortedSearch = false;
                        DataGridViewColumn currSortColumn;
                        SortOrder currSortDirection;
                        // Binary search is used only when the column carrying the sort glyph is
                        // the searched column. That path always scans the whole list and ignores
                        // startIndex.
                        if (GetCurrentSort(DataGrid, out currSortColumn, out currSortDirection))
                        {
                            useSortedSearch = (currSortColumn.Name == columnName);
                        }

                        if (useSortedSearch)
                        {
                            boundValue = BinaryFind(columnName, value, allowPartial, currSortDirection, out rowIndex);
                        }
                        else
                        {
                            boundValue = SequentialFind(columnName, startIndex, value, allowPartial, out rowIndex);
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
            return boundValue;
        }

        private object SequentialFind(string columnName, int startIndex, object value, bool allowPartial, out int rowIndex)
        {
            rowIndex = -1;
            object boundValue = null;
            object boundVal = null;
            // Stops at the first match at or after startIndex. A startIndex at or past Count finds
            // nothing.
            for (int i = startIndex, j = m_DataSource.Count; i < j && boundValue == null; i++)
            {
                if (CompareElement(i, columnName, value, allowPartial, out boundVal) == 0)
                {
                    boundValue = boundVal;
                }
                if (boundValue != null)
                {
                    rowIndex = i;
                }
            }
                
            return boundValue;
        }
        #endregion


        #region Get/Set Value Operations

        ///<summary>
        /// returns the value from the datasource for the specified column and row
        ///</summary>
        ///<param name="RowIndex">the index in the data source to get the value for</param>
        ///<param name="ColumnIndex">the index of the column to get the value for</param>
        ///<returns>the value in the data source - this can be the data source value as modified by any value needed subcribers</returns>
        public object GetValue(int RowIndex, int ColumnIndex)
        {
            // Goes through the cell handler so searches compare the same value the grid shows,
            // including ValueNeeded overrides, and under the same lock.
            DataGridViewCellValueEventArgs args = new DataGridViewCellValueEventArgs(ColumnIndex, RowIndex);
            m_dataGrid_CellValueNeeded(m_dataGrid, args);
            return args.Value;
        }

        public object GetValue(int RowIndex, string ColumnName)
        {
            // The column name has to exist in the grid.
            return GetValue(RowIndex, m_dataGrid.Columns[ColumnName].Index);
        }
        #endregion


        #region Internal Operating Methods

        ///<summary>
        /// helper method to get the value from the data source and perform the search logic
        ///</summary>
        ///<param name="rowIndex">the index in the data source to get the value from</param>
        ///<param name="columnName">the name of the column to get the value of</param>
        ///<param name="value">the value to search against</param>
        ///<param name="allowPartial">if the value is shorter than the result, should we still say a match was found</param>
        ///<param name="boundVal">output variable to send back the value compared</param>
        private int CompareElement(
            int rowIndex, 
            string columnName, 
            object value, 
            bool allowPartial,
            out object boundVal)
        {
            // Returns 0 on a match. Otherwise the sign orders the row's value against the searched
            // value.
            int result = -1;
            boundVal = GetValue(rowIndex, columnName);

            if (boundVal != null
                && value != null)
            {
                string strValue = value.ToString();
                string strBoundVal = boundVal.ToString();

                // Partial matching cuts the row's string down to the length of the searched
                // string. Example: "ab" against "abcd" compares "ab" with "ab" and gives 0. A
                // searched string as long as or longer than the row's string is compared whole.
                if (allowPartial && strValue.Length < strBoundVal.Length)
                {
                    strBoundVal = strBoundVal.Substring(0, strValue.Length);
                }

                // CaseSensitive picks ordinal or ordinal ignore-case. The comparison is never
                // culture-aware.
                StringComparison compType =
                    (m_CaseSensitive) ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

                // An exact search for a value of the row's own type other than a string (a number
                // or a date) compares as the list's sort does, so the binary search follows it.
                result = (!allowPartial && value is IComparable && !(value is string) && value.GetType() == boundVal.GetType())
                    ? Comparer.Default.Compare(boundVal, value)
                    : String.Compare(strBoundVal, strValue, compType);
            }
            else if (boundVal == value)
            {
                // Both values null count as a match.
                result = 0;
            }
            else if (boundVal == null)
            {
                // A null row value orders after any non-null searched value. A non-null row value
                // against a null searched value leaves -1.
                result = 1;
            }

            return result;
        }

        ///<summary>
        /// performs a binary search of the data source for the specified value in the specified column
        ///</summary>
        ///<param name="columnName">the column whose values are compared</param>
        ///<param name="value">the value to search for</param>
        ///<param name="allowPartial">if no exact match is found, accept a value that begins with the searched value</param>
        ///<param name="sortdirection">the direction the column is sorted in</param>
        ///<param name="rowIndex">index of the data source where the item is found, or -1</param>
        ///<returns>the value in the data source if found, or null if not found</returns>
        private object BinaryFind(
            string columnName, 
            object value, 
            bool allowPartial, 
            SortOrder sortdirection, 
            out int rowIndex)
        {
            rowIndex = -1;
            object boundValue = null;

            // Descending order flips the sign of every comparison, so the same bound updates work
            // for both directions.
            int sortMultiplier = (sortdirection == SortOrder.Ascending) ? 1 : -1;

            // search the indexed collection using a binary search method
            // http://en.wikipedia.org/wiki/Binary_search_algorithm
            // initalize the boundary indexes to the entire collection
            // and find the initial midpoint
            object boundVal = null;
            int initialIndex = 0;
            int lastIndex = m_DataSource.Count - 1;
            // Written as start plus half the span so initialIndex + lastIndex cannot overflow.
            // Example: Count 10 starts at 0 + (9 - 0) / 2 = 4.
            int middleItemIdx = initialIndex + (lastIndex - initialIndex) / 2;
            int comparison = 0;

            while (initialIndex <= lastIndex)
            {
                // The loop compares exactly. Partial matching is tried only once, after the loop.
                comparison = (CompareElement(middleItemIdx, columnName, value, false, out boundVal) * sortMultiplier);
                // A positive result means the middle element sorts after the value, so the search
                // continues in the lower half.
                if (comparison > 0)
                {
                    lastIndex = middleItemIdx - 1;
                }
                else if (comparison < 0)
                {
                    initialIndex = middleItemIdx + 1;
                }
                else
                {
                    boundValue = boundVal;
                }

                // if this is the value we want, return it.
                if (boundValue != null)
                {
                    rowIndex = middleItemIdx;
                    break;
                }
                else
                {
                    // set the bondaries based on criteria and the initial index and
                    // end index and calculate a new middle item for the next pass
                    // through the loop
                    middleItemIdx = initialIndex + (lastIndex - initialIndex) / 2;
                }
            }

            // we could not find it in the list
            if (allowPartial
                && boundValue == null
                && middleItemIdx >= 0
                && middleItemIdx < m_DataSource.Count)
            {
                // After a failed exact search, the bounds have crossed, so the final midpoint
                // equals initialIndex. That is the first element ordered after the value, which is
                // where a prefix match would sit. Example: "apple","banana","cherry" searched for
                // "ban" ascending ends with midpoint 1 + (0 - 1) / 2 = 1, and "banana" cut to
                // "ban" compares 0. The bounds check covers a midpoint equal to Count.
                comparison = (CompareElement(middleItemIdx, columnName, value, allowPartial, out boundVal) * sortMultiplier);
                if (comparison == 0)
                {
                    boundValue = boundVal;
                    rowIndex = middleItemIdx;
                }
            }

            return boundValue;
        }


        ///<summary>
        /// searches the data grid for a row that contains the specified value in any of its Values starting at the 
        /// specified row
        ///</summary>
        ///<param name="startIndex">the index to begin searching at</param>
        ///<param name="value">the value to search for</param>
        ///<returns>-1 if not found else the row index where the text was found</returns>
        public int SearchGrid(int startIndex, object value)
        {
            int rowIndex = -1;

            // startIndex is checked against the grid's row count, while the loop below runs to the
            // data source count.
            if (m_dataGrid != null
                && value != null
                && startIndex >= 0 && startIndex < m_dataGrid.Rows.Count)
            {
                // Both sides are upper-cased, so this search ignores case whatever CaseSensitive
                // says. A value whose string is empty returns -1.
                string findStr = value.ToString().ToUpper();

                if (!String.IsNullOrEmpty(findStr))
                {
                    try
                    {
                        Monitor.Enter(this);

                        // give subscribers the chance to perform the search first or completely
                        DataGridViewColumn[] columns = new DataGridViewColumn[m_dataGrid.Columns.Count];
                        // Subscribers receive every column, including hidden ones. The built-in
                        // loop checks only visible columns.
                        m_dataGrid.Columns.CopyTo(columns, 0);
                        VirtualGridControllerSearchEventArgs args =
                            new VirtualGridControllerSearchEventArgs(value, columns, VirtualGridControllerSearchType.Contains, startIndex);
                        OnFindRequested(args);

                        if (args.handled)
                        {
                            rowIndex = args.resultRowIndex;
                        }
                        else
                        {
                            // base controller only implements sequential find
                            // search logic - subclasses can override other portions
                            // of the search
                            for (int i = startIndex, j = m_DataSource.Count; i < j && rowIndex == -1; i++)
                            {
                                foreach (DataGridViewColumn col in m_dataGrid.Columns)
                                {
                                    if (col.Visible)
                                    {
                                        DataGridViewCellValueEventArgs cellArg = new DataGridViewCellValueEventArgs(col.Index, i);
                                        m_dataGrid_CellValueNeeded(m_dataGrid, cellArg);
                                        if (cellArg.Value != null)
                                        {
                                            string cellStrVal = cellArg.Value.ToString().ToUpper();
                                            if (!String.IsNullOrEmpty(cellStrVal)
                                                && cellStrVal.Contains(findStr))
                                            {
                                                // The first row containing the text wins. Within a
                                                // row, the first matching visible column ends the
                                                // column loop.
                                                rowIndex = i;
                                            }
                                        }
                                        if (rowIndex != -1)
                                            break;
                                    } // visible column
                                } // foreach column
                            } // for each row startIndex->end
                        } // main search
                    }
                    finally
                    {
                        Monitor.Exit(this);
                    }
                } // called with empty string
            } // called with invalid parameters

            return rowIndex;
        }
        #endregion

        #endregion


        #region Private Operations

        private PropertyDescriptor GetPropertyDescriptor(string PropertyName)
        {
            PropertyDescriptor propDescriptor = null;
            // A name that resolves to no property is not cached, so it is looked up again on every
            // call.
            if (!m_ColumnProperties.Contains(PropertyName))
            {
                // The template is preferred. Without one, the first data item supplies the
                // properties. Every caller here reaches this only with a non-empty source:
                // CellValueNeeded needs RowIndex below Count, and Sort needs Count above 0.
                object dataItem = m_DataObjectTemplate ?? m_DataSource[0];
                propDescriptor = TypeDescriptor.GetProperties(dataItem)[PropertyName];
                if (propDescriptor != null)
                    m_ColumnProperties.Add(PropertyName, propDescriptor);
            }
            else
            {
                propDescriptor = m_ColumnProperties[PropertyName] as PropertyDescriptor;
            }
            return propDescriptor;
        }
        #endregion


        #region Public Properties

        public bool CaseSensitive
        {
            get { return m_CaseSensitive; }
            set { m_CaseSensitive = value; }
        }

        public DataGridView DataGrid
        {
            get { return m_dataGrid; }
        }


        public object DataObjectTemplate
        {
            get { return m_DataObjectTemplate; }
            set
            {
                // A new template of the same type as the current non-null one is not stored. The
                // current instance stays, and the column property cache is kept.
                if (m_DataObjectTemplate == null || value == null ||
                   (m_DataObjectTemplate.GetType() != value.GetType()))
                {
                    if (m_DataObjectTemplate != null)
                    {
                        IDisposable disposable = m_DataObjectTemplate as IDisposable;
                        if (disposable != null)
                        {
                            // The controller owns the template. The previous one is disposed when
                            // it is replaced, and the current one is disposed in Dispose.
                            disposable.Dispose();
                        }
                        disposable = null;
                    }

                    m_DataObjectTemplate = value;

                    // Cached descriptors belong to the old template's type, so they are dropped.
                    OnDataObjectTemplateChanged(EventArgs.Empty);
                }
            }
        }

        ///<summary>
        /// the datasource that the grid should be displaying (should be a list of objects (single MultiPropertyGrid parent object in whos properties
        /// the columns are based
        ///</summary>
        public IBasicList DataSource
        {
            get { return m_DataSource; }
            set
            {
                // Reassigning the same instance does nothing, so rows are not rebuilt.
                if (m_DataSource != value)
                {
                    // remove the datasource changed handler
                    if (m_DataSource != null)
                    {
                        // The old source is unsubscribed before the switch so its notifications no
                        // longer reach this grid.
                        m_DataSource.ListChanged -= new ListChangedEventHandler(m_DataSource_ListChanged);
                    }
                    m_DataSource = value;
                    OnDataSourceChanged(EventArgs.Empty);
                }
            }
        }

        public bool anySortableColumns
        {
            get
            {
                int sortableCount = 0;
                foreach (DataGridViewColumn col in m_dataGrid.Columns)
                {
                    if (col.SortMode != DataGridViewColumnSortMode.NotSortable)
                        sortableCount++;
                }
                return (sortableCount > 0);
            }
        }

        #endregion


        #region Protected Overrideable Methods

        protected virtual void OnDataObjectTemplateChanged(EventArgs e)
        {
            m_ColumnProperties.Clear();
        }

        protected virtual void OnDataSourceChanged(EventArgs e)
        {
            try
            {
                Monitor.Enter(this);

                m_ColumnProperties.Clear();
                // Rows are rebuilt the same way as on Reset. Add creates row 0, then AddCopies
                // fills the rest. Example: Count 3 gives 1 row, then AddCopies(0, 2) gives 3.
                m_dataGrid.Rows.Clear();
                if (m_DataSource != null && m_DataSource.Count > 0)
                {
                    m_dataGrid.Rows.Add();
                    if (m_dataGrid.Rows.Count < m_DataSource.Count)
                        m_dataGrid.Rows.AddCopies(0, m_DataSource.Count - m_dataGrid.Rows.Count);
                }
                m_dataGrid.ClearSelection();
                if (m_DataSource != null)
                {
                    // The new source is subscribed only after the rows are rebuilt and under the
                    // lock, so list notifications never see a half-built grid.
                    m_DataSource.ListChanged += new ListChangedEventHandler(m_DataSource_ListChanged);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        #endregion


        #region Static Grid Sorting Helpers

        ///<summary>
        /// returns the column that is being sorted on a data grid
        ///</summary>
        ///<param name="grid">grid to get the current sort from</param>
        ///<param name="sortedColumn">the column being sorted</param>
        ///<param name="direction">current sort direction</param>
        private static bool GetCurrentSort(DataGridView grid, out DataGridViewColumn sortedColumn, out SortOrder direction)
        {
            sortedColumn = null;
            direction = SortOrder.None;
            // The first column with a glyph wins. ResetSortGlyph leaves at most one such column.
            foreach (DataGridViewColumn col in grid.Columns)
            {
                if (col.HeaderCell.SortGlyphDirection != SortOrder.None)
                {
                    sortedColumn = col;
                    direction = col.HeaderCell.SortGlyphDirection;
                    break;
                }
            }

            return (sortedColumn != null);
        }

        ///<summary>
        /// will remove any sort glyphs from columns that are not the sortedColumn that was specified,
        /// and will set the glyph of the specified column that the controller is sorted by
        ///</summary>
        ///<param name="grid">the grid who's sort glyphs should be updated</param>
        ///<param name="sortedColumn">the column that is sorted now</param>
        ///<param name="direction">the direction that the column is sorted </param>
        public static void ResetSortGlyph(DataGridView grid, DataGridViewColumn sortedColumn, SortOrder direction)
        {
            // Every column other than sortedColumn loses its glyph, so a null sortedColumn clears
            // them all.
            foreach (DataGridViewColumn col in grid.Columns)
            {
                if (col != null)
                {
                    if (col == sortedColumn)
                        col.HeaderCell.SortGlyphDirection = direction;
                    else
                        col.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
        }
        #endregion
    }


    #region VirtualGridControllerValueEventArgs

    ///<summary>
    /// defines the event arguments that subscribers to the VirtualGridController.ValueNeeded event will
    /// receive.
    ///</summary>
    public class VirtualGridControllerValueEventArgs : EventArgs
    {
        private object m_dataElement;
        private object m_value;
        private int m_columnIndex;
        private int m_rowIndex;

        ///<summary>
        /// constructor
        ///</summary>
        ///<param name="dataElement">data source element represented by the row</param>
        ///<param name="value">value that will be set into the grid</param>
        ///<param name="columnIndex">the column being requests</param>
        ///<param name="rowIndex">the row being requested</param>
        public VirtualGridControllerValueEventArgs(object dataElement, object value, int columnIndex, int rowIndex)
        {
            m_dataElement = dataElement;
            m_value = value;
            m_columnIndex = columnIndex;
            m_rowIndex = rowIndex;
        }

        ///<summary>
        /// read just accessor for the datasource element
        ///</summary>
        public object DataElement
        {
            get { return m_dataElement; }
        }

        ///<summary>
        /// read just accessor for the column index the data is being requested for
        ///</summary>
        public int ColumnIndex
        {
            get { return m_columnIndex; }
        }

        ///<summary>
        /// read just accessor for the row index the data is being requested for
        ///</summary>
        public int RowIndex
        {
            get { return m_rowIndex; }
        }

        ///<summary>
        /// accesssor/modifier for the value being requested - this can be modified by an event handler to alter the value
        /// that will be displayed in the grid
        ///</summary>
        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
    #endregion


    #region VirtualGridControllerSearchEventArgs
    /// <summary>
    /// contains the event data for providing a 
    /// lookup method for the grid controller. This allows the
    /// connected UI to perform the search and return the 
    /// actual index it found in 
    /// </summary>
    public class VirtualGridControllerSearchEventArgs : EventArgs
    {
        object m_searchValue;
        DataGridViewColumn[] m_columns;

        VirtualGridControllerSearchType m_searchType;
        int m_beginSearchOnRow;
        bool m_handled;
        /// <summary>
        /// -1 means no row found, until a handler sets a result.
        /// </summary>
        int m_resultRowIndex = -1;

        public VirtualGridControllerSearchEventArgs(
            object searchValue,        
            DataGridViewColumn[] columns,
            VirtualGridControllerSearchType searchType,
            int beginSearchOnRow)            
        {
            m_searchValue = searchValue;
            m_columns = columns;
            m_searchType = searchType;
            m_beginSearchOnRow = beginSearchOnRow;
            m_handled = false;
            m_resultRowIndex = -1;
        }


        ///<summary>
        /// the data value that needs to be searched for
        ///</summary>
        public object searchValue
        {
            get { return m_searchValue; }
        }

        ///<summary>
        /// the columns that should be searched - normally this will be all columns, however
        /// not all search types need to search all columns, etc
        ///</summary>
        public DataGridViewColumn[] columns
        {
            get { return m_columns; }
        }

        ///<summary>
        /// the row index that the search found the searchValue in
        ///</summary>
        public int resultRowIndex
        {
            get { return m_resultRowIndex; }
            set { m_resultRowIndex = value; }
        }

        ///<summary>
        /// the type of search to be performed
        ///</summary>
        public VirtualGridControllerSearchType searchType
        {
            get { return m_searchType; }
        }

        ///<summary>
        /// when a sequential search is requested, this row index should be used
        /// to indicate the starting point of the search
        ///</summary>
        public int beginSearchOnRow
        {
            get { return m_beginSearchOnRow; }
        }

        ///<summary>
        /// an eventHandler sets this to true to indicate the UI controller
        /// should not actually perform the search (this handler did it)
        ///</summary>
        public bool handled
        {
            get { return m_handled; }
            set { m_handled = value; }
        }
    }
    #endregion


    #region VirtualGridControllerSortEventArgs
    /// <summary>
    /// contains the event data for providing an alternote sort method
    /// for the grid controller to handle sorting (example - letting the UI
    /// controller sort the data and not merely by resorting the datasource)
    /// </summary>
    public class VirtualGridControllerSortEventArgs : EventArgs
    {
        bool m_handled;
        List<KeyValuePair<PropertyDescriptor, PropertySortDirection>> m_sortDefinition;

        public VirtualGridControllerSortEventArgs(
            List<KeyValuePair<PropertyDescriptor, PropertySortDirection>> sortDefinition)
        {
            // The list is stored by reference, not copied.
            m_sortDefinition = sortDefinition;
        }

        public List<KeyValuePair<PropertyDescriptor, PropertySortDirection>> SortDefinition
        {
            get { return m_sortDefinition; }
        }

        ///<summary>
        /// an eventHandler sets this to true to indicate the UI controller
        /// should not actually perform the sort (this handler did it)
        ///</summary>
        public bool handled
        {
            get { return m_handled; }
            set { m_handled = value; }
        }
    }
    #endregion

}
