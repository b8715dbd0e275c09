/*
 * Hosts a drop-down list that shows rows from a virtual-mode grid, with a toolbar of OK, Cancel,
 * Find, Next, New, Sort and Help buttons under it. The VirtualGridController wraps the grid: it
 * holds the data source and does the lookups, finds and sorts. This control turns toolbar clicks,
 * keys and mouse input into calls on that controller and into its own events. The shared state is
 * the sort column, the search string, the selected index and a flag saying the find dialog is
 * open. Changing the sort column re-sorts the data. Changing the search string runs a Next search.
 * OK stores the selection and closes the host with Accepted; Cancel closes it with Unknown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls;

using Sage.Zenvato.Common;

using Sage.Zenvato.UI.Controls.RalnefenGridView;
using System.Drawing.Drawing2D;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// UI that represents a standard Zenvato span drop down
    /// </summary>
    [DesignTimeVisible(true)]
    public class VirtualSDEList : SageDropControlHost
    {
        /// <summary>
        /// Standard Win32 mouse-wheel message ID; WndProc forwards it to the grid.
        /// </summary>
        private const int WM_MOUSEWHEEL = 0x020A;

        /// <summary>
        /// Loads the button images.
        /// </summary>
        static private  Hashtable s_DefaultButtonImages = new Hashtable();
        /// <summary>
        /// Each name here must match the Name of a toolstrip item built in InitializeComponent,
        /// because the constructor looks items up by these strings.
        /// </summary>
        public  static string[] s_DefaultButtonNames = new string[] { "SDEOK", "SDECancel", "SDEFind", "SDENext", "SDENew", "SDESort1", "SDESort2", "SDEHelp" };
        static VirtualSDEList()
        {
            // Runs once per type load, so each image is fetched one time and every VirtualSDEList
            // reuses the same Image objects.
            foreach (string buttonName in s_DefaultButtonNames)
            {
                s_DefaultButtonImages.Add(buttonName, ResourceManager.Instance.GetImage(buttonName, false));
            }
        }
        /// <summary>
        /// Handler lists behind the public events; each On* method copies its field into a local
        /// before invoking it.
        /// </summary>
        SafeDelegate m_NewButtonPressed;
        SafeDelegate m_HelpButtonPressed;
        SafeDelegate m_FindButtonPressed;
        SafeDelegate m_ValueNeeded;
        SafeDelegate m_CurrentRowChanged;
        /// <summary>
        /// Owns the data source, cell values, searching and sorting for dataGridView1; created in
        /// the constructor and disposed and nulled in Dispose.
        /// </summary>
        VirtualGridController m_controller;
        SafeDelegate m_SortColumnChanged;
        /// <summary>
        /// Sort buttons in cycle order, so index 0 is SDESort1; currentSortButtonIndex picks the
        /// one visible button by its position in this list.
        /// </summary>
        readonly List<ToolStripButton> m_SortButtons = new List<ToolStripButton>();
        string m_SearchString = string.Empty;
        bool m_sortEnabled = true;
        /// <summary>
        /// Grid column the data is sorted by; -1 until a sort column is first set.
        /// </summary>
        int m_SortColumnIndex = -1;
        /// <summary>
        /// True while the find dialog is modal; SetVisibleCore uses it to keep this control shown.
        /// </summary>
        bool m_findOpen = false;
        /// <summary>
        /// Row index captured when OK is pressed, or -1 when nothing was selected.
        /// </summary>
        int m_selectedIndex = -1;
        private System.ComponentModel.IContainer components;
        private BaseZenvatoToolstrip toolStrip1;
        private Control m_divider;
        private RalnefenGridView.BaseRalnefenGrid dataGridView1;
        private ToolStripButton SDEOK;
        private ToolStripButton SDECancel;
        private ToolStripButton SDENew;
        private ToolStripButton SDEFind;
        private ToolStripButton SDENext;
        private ToolStripButton SDESort1;
        private ToolStripButton SDEHelp;
        private ToolStripButton SDESort2;

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualSDEList"/> class.
        /// </summary>
        public VirtualSDEList()
        {
            // The grid and toolstrip must exist before the lines below touch them.
            InitializeComponent();
            dataGridView1.Selectable = false;
            toolStrip1.AllowActivation = false;
            foreach (string buttonName in s_DefaultButtonNames)
            {
                // Swaps each button's image for the cached one, found by matching the item Name to
                // the key.
                toolStrip1.Items[buttonName].Image = s_DefaultButtonImages[buttonName] as Image;
            }
            m_SortButtons.Add(SDESort1);
            m_SortButtons.Add(SDESort2);
            // The controller is bound to the grid here, so properties that forward to it only work
            // after construction.
            m_controller = new VirtualGridController(dataGridView1);
            dataGridView1.KeyDown += new KeyEventHandler(dataGridView1_KeyDown);
            m_controller.ValueNeeded += new ValueNeededEventHander(m_controller_ValueNeeded);
            dataGridView1.CurrentCellChanged += new EventHandler(dataGridView1_CurrentCellChanged);
        }

        /// <summary>
        /// Unhooks the handlers added in the constructor and in AddSortButton, then disposes the
        /// controller and sets it to null; the DataSource getter checks for that null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (dataGridView1 != null)
                {
                    dataGridView1.KeyDown -= dataGridView1_KeyDown;
                    dataGridView1.CurrentCellChanged -= dataGridView1_CurrentCellChanged;
                }

                if (m_controller != null)
                {
                    m_controller.ValueNeeded -= m_controller_ValueNeeded;
                    m_controller.Dispose();
                    m_controller = null;
                }

                // Takes Click off every sort button, the two built in ones and any added through
                // AddSortButton.
                foreach (ToolStripButton btn in m_SortButtons)
                {
                    btn.Click -= buttonSort_Click;
                } 
                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Properties
        /// <summary>
        /// Shows or hides the New button; the getter reports whether it is enabled and returns
        /// false when no item has that name.
        /// </summary>
        public bool EditEnabled
        {
            get
            {
                ToolStripItem NewButton = toolStrip1.Items[SDENew.Name];
                return NewButton == null ? false : NewButton.Enabled;
            }
            set
            {
                ToolStripItem NewButton = toolStrip1.Items[SDENew.Name];
                if (NewButton != null)
                {
                    NewButton.Visible = value;
                    NewButton.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Setting this re-evaluates the sort buttons at once; when false,
        /// UpdateSortButtonVisibility hides and disables all of them.
        /// </summary>
        public bool SortEnabled
        {
            get
            {
                return m_sortEnabled;
            }
            set
            {
                m_sortEnabled = value;
                UpdateSortButtonVisibility();
            }
        }

        /// <summary>
        /// Gets a copy of the underlying type that adds objects to the grid, WARNING: Setting this to an
        /// improper non-reference type causes unpredictable behavior and performance side effects.
        /// </summary>
        public object DataObjectTemplate
        {
            get
            {
                // Forwarded straight to the controller; this control keeps no copy.
                return m_controller.DataObjectTemplate;
            }
            set
            {
                m_controller.DataObjectTemplate = value;

            }
        }
   
        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public IBasicList DataSource
        {
            get
            {
                // Returns null when the controller is absent, as happens after Dispose.
                if (m_controller == null) { return null; }//Designer workaround
                return m_controller.DataSource;
            }
            set
            {
                // A new source resets the search and sort through Reset and clears the stored
                // selected index.
                m_controller.DataSource = value;
                Reset();
                SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Gets the columns that appear against the list.  This is a delegate to the
        /// DataGridView().Columns
        /// </summary>
        /// <value>The columns.</value>
        public DataGridViewColumnCollection Columns
        {
            // Columns belong to the inner grid, so column 0 is the one searched, selected and used
            // as the sort key elsewhere in this class.
            get { return dataGridView1.Columns; }
        }

        /// <summary>
        /// Gets the tool strip buttons.
        /// </summary>
        /// <value>The tool strip buttons.</value>
        public System.Windows.Forms.ToolStripItemCollection Buttons
        {
            get { return toolStrip1.Items; }
        }

        /// <summary>
        /// Controls whether or not the toolstrip is displayed.
        /// </summary>
        public bool ToolStripVisible
        {
            get { return toolStrip1.Visible; }
            set { toolStrip1.Visible = value; }
        }

        /// <summary>
        /// Setting a value out of range, or equal to the current one, does nothing. Otherwise the
        /// value is stored and OnSortColumnChanged re-sorts the data, so assigning the same column
        /// twice never sorts twice.
        /// </summary>
        public int SortColumn
        {
            get { return m_SortColumnIndex; }
            set
            {
                if (value < dataGridView1.Columns.Count && value >= 0 && m_SortColumnIndex != value)
                {
                    m_SortColumnIndex = value;
                    OnSortColumnChanged(EventArgs.Empty);
                }
            }
        }
        #endregion Properties

        #region Events
        public event EventHandler HelpButtonPressed
        {
            // Handlers are kept in SafeDelegate fields and raised by the matching On* method with
            // a sender and args array.
            add { m_HelpButtonPressed = SafeDelegate.CombineUnique(m_HelpButtonPressed, value); }
            remove { m_HelpButtonPressed = SafeDelegate.Remove(m_HelpButtonPressed, value); }
        }

        public event EventHandler FindButtonPressed
        {
            add { m_FindButtonPressed = SafeDelegate.CombineUnique(m_FindButtonPressed, value); }
            remove { m_FindButtonPressed = SafeDelegate.Remove(m_FindButtonPressed, value); }
        }

        /// <summary>
        /// Occurs when [new button pressed].
        /// </summary>
        public event EventHandler NewButtonPressed
        {
            add { m_NewButtonPressed = SafeDelegate.CombineUnique(m_NewButtonPressed, value); }
            remove { m_NewButtonPressed = SafeDelegate.Remove(m_NewButtonPressed, value); }
        }

        /// <summary>
        /// Occurs when [value needed].
        /// </summary>
        public event ValueNeededEventHander ValueNeeded
        {
            add { m_ValueNeeded = SafeDelegate.CombineUnique(m_ValueNeeded, value); }
            remove { m_ValueNeeded = SafeDelegate.Remove(m_ValueNeeded, value); }
        }

        public event EventHandler CurrentRowChanged
        {
            add { m_CurrentRowChanged = SafeDelegate.CombineUnique(m_CurrentRowChanged, value); }
            remove { m_CurrentRowChanged = SafeDelegate.Remove(m_CurrentRowChanged, value); }
        }

        public event VirtualGridControllerSearchEventHandler FindRequested
        {
            // Subscriptions go straight to the controller's event, so this control never raises
            // FindRequested itself.
            add { m_controller.FindRequested += value;}
            remove { m_controller.FindRequested -= value; }
        }

        public event VirtualGridControllerSortEventHandler SortRequested
        {
            // Passed through to the controller just like FindRequested.
            add { m_controller.SortRequested += value; }
            remove { m_controller.SortRequested -= value; }
        }

        public event EventHandler SortColumnChanged
        {
            add { m_SortColumnChanged = SafeDelegate.CombineUnique(m_SortColumnChanged, value); }
            remove { m_SortColumnChanged = SafeDelegate.Remove(m_SortColumnChanged, value); }
        }
        #endregion Event


        /// <summary>
        /// Resizes the list to display a specified number of rows
        /// </summary>
        /// <param name="lineCount">The number of rows</param>
        public void ResizeToRows(int lineCount)
        {
            // Zero or negative counts are treated as one row.
            if (lineCount <= 0)
            {
                lineCount = 1;
            }

            // Set the height, but account for the standard border we already have
            // in the height adjustment calculation
            int heightAdjustment = this.Height - dataGridView1.Height;
            // Keeps the current chrome height and adds room for the rows; e.g. a 172 pixel control
            // with a 144 pixel grid has 28 of chrome, and 5 rows of 14 give 28 + 70 = 98.
            heightAdjustment += (dataGridView1.RowTemplate.Height * lineCount);
            this.Height = heightAdjustment;  // Checked
        }

        /// <summary>
        /// Fires the notification that a row needs a value
        /// </summary>
        /// <param name="e">the needed value</param>
        protected virtual void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            // Copying the field first means a handler removed mid-call does not change the list
            // being invoked.
            SafeDelegate callNotify = m_ValueNeeded;
            if (callNotify != null)
            {
                callNotify.Invoke(new object[] { this, e });
            }
        }

        /// <summary>
        /// Text of column 0 in the first selected row from the controller, or an empty string when
        /// no row is selected or the value is null.
        /// </summary>
        public string CurrentRowValue
        {
            get
            {
                string ret = string.Empty;

                // data should always be in the first cell
                if (dataGridView1.SelectedRows.Count > 0)
                {
                    object val = m_controller.GetValue(dataGridView1.SelectedRows[0].Index, 0);
                    if (val != null)
                    {
                        ret = val.ToString();
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// gets or sets the current selected index
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return this.m_selectedIndex;
            }
            // Only code in this class or subclasses can set this; OnOKButtonPressed and the
            // DataSource setter do.
            protected set
            {
                this.m_selectedIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the index of the current row.
        /// </summary>
        /// <value>The index of the current row.</value>
        public int CurrentRowIndex
        {
            get
            {
                // Reads the selected row, not the current cell, so a current cell with no
                // selection reports -1.
                int currrentRowIndex = -1;
                if (dataGridView1.SelectedRows.Count > 0) // data should always be in the first cell
                {
                    currrentRowIndex = dataGridView1.SelectedRows[0].Index;
                }

                return currrentRowIndex;
            }
            set
            {
                // An in-range index selects that row and raises CurrentRowChanged. -1 parks the
                // current cell on row 0 and clears the selection. Any other value is ignored.
                if (value != CurrentRowIndex)
                {
                    if (value >= 0 && value < dataGridView1.Rows.Count)
                    {
                        // Changing CurrentCell also fires the grid's CurrentCellChanged, which may
                        // raise CurrentRowChanged once more through
                        // dataGridView1_CurrentCellChanged when the control is visible.
                        dataGridView1.CurrentCell = dataGridView1.Rows[value].Cells[0];
                        dataGridView1.Rows[value].Selected = true;
                        OnCurrentRowChanged(EventArgs.Empty);
                    }
                    else if (value == -1)
                    {
                        if (dataGridView1.Columns.Count > 0
                            && dataGridView1.Rows.Count > 0)
                        {
                            dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
                        }
                        dataGridView1.ClearSelection();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the text searched for by the find and next buttons.
        /// </summary>
        protected string SearchString
        {
            get
            {
                return m_SearchString;
            }
            set
            {
                m_SearchString = value;
                // Each assignment, even of the same text, starts a Next search through
                // OnSearchStringChanged.
                OnSearchStringChanged(EventArgs.Empty);
            }
        }


        /// <summary>
        /// Selects a specific row.
        /// </summary>
        /// <param name="nRow">The n row.</param>
        public void SelectRow(int nRow)
        {
            // Out-of-range rows, and grids with no rows or no columns, are ignored without error.
            if (dataGridView1.Columns.Count > 0 && dataGridView1.Rows.Count > 0)
            {
                if (nRow >= 0 && nRow < dataGridView1.RowCount)
                {
                    dataGridView1.CurrentCell = dataGridView1.Rows[nRow].Cells[0];
                    dataGridView1.Rows[nRow].Selected = true;
                }
            }
        }


        /// <summary>
        /// Resets the data grid, clears the cache and resets the row count
        /// </summary>
        public override void Reset()
        {
            // Clears the search text through the field to avoid running a search; SortColumn = 0
            // re-sorts only if column 0 exists and was not already the sort column.
            base.Reset();
            m_SearchString = string.Empty;
            SortColumn = 0;
        }

        /// <summary>
        /// Textual search for strings
        /// </summary>
        /// <param name="partialValue">the string value we are looking for</param>
        /// <param name="allowPartialMatch">TRUE, result of search could be no matches</param>
        /// <returns>The well typed object if is found or null</returns>
        public object Search(string partialValue, bool allowPartialMatch)
        {
            // An empty query moves the current cell to row 0, leaves nothing selected and returns
            // null.
            if (string.IsNullOrEmpty(partialValue))
            {
                // Reset the current render item back to the top
                if (dataGridView1.Columns.Count > 0
                    && dataGridView1.Rows.Count > 0)
                {
                    dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
                }
                dataGridView1.ClearSelection();
                return null;
            }

            if (dataGridView1.Columns.Count == 0)
                return null;

            // The controller searches column 0 by name and returns the matching item, or null.
            return m_controller.SelectItem(dataGridView1.Columns[0].Name, string.IsNullOrEmpty(partialValue) ? null : partialValue, allowPartialMatch);
        }

        /// <summary>
        /// Textual search for strings, this function is also sensitive to case
        /// </summary>
        /// <param name="partialValue">the string value we are looking for</param>
        /// <param name="allowPartialMatch">TRUE, result of search could be no matches</param>
        /// <param name="TryBothCase">TRUE, Search both case as the user type FALSE, search sensitive to case</param>
        /// <returns>The well typed object if is found or null</returns>
        public object Search(string partialValue, bool allowPartialMatch, bool TryBothCase)
        {
            // lastRow holds the grid row of returnItem so that row can be selected after the
            // search.
            object returnItem = null;
            int lastRow = -1;

            if (string.IsNullOrEmpty(partialValue))
            {
                // Reset the current render item back to the top
                if (dataGridView1.Columns.Count > 0
                    && dataGridView1.Rows.Count > 0)
                {
                    dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
                }
                dataGridView1.ClearSelection();
                return returnItem;
            }

            // This will have to be upgraded if we ever have a case when we need to search
            // something other than the first column.
            if ((TryBothCase) && (dataGridView1.Columns.Count > 0 && dataGridView1.Rows.Count > 0))
            {
                // first set the controller to be case insensitive and search
                bool sensitive = m_controller.CaseSensitive;
                // The old setting is saved just above, so it can be put back after both searches.
                m_controller.CaseSensitive = false;
                
                int FirstRow;
                // First pass from row 0 ignores case and gives the first row that matches at all.
                object FirstItem = m_controller.Find(this.Columns[0].Name, 0, partialValue, allowPartialMatch, out FirstRow);
                if (FirstItem != null)
                {
                    // Compares only the first partialValue.Length characters with case. E.g. a
                    // query of "ab" against a hit of "ABC" compares "AB" with "ab", which fails,
                    // so the case-sensitive pass runs.
                    if (String.Compare(FirstItem.ToString(), 0, partialValue, 0, partialValue.Length, false) == 0)
                    {
                        returnItem = FirstItem;
                        lastRow = FirstRow;
                    }
                    else
                    {
                        // now that we found a case insensitive item, search from the begenning
                        // case sensitive to get those that match in case
                        m_controller.CaseSensitive = true;
                        int SecondRow;
                        // Second pass starts at the first hit's row with case on. E.g. starting
                        // from "ABC" at row 3, it might find "abd" at row 7, and row 7 is then
                        // chosen.
                        object secondItem = m_controller.Find(this.Columns[0].Name, FirstRow, partialValue, allowPartialMatch, out SecondRow);

                        if (secondItem != null)
                        {
                            // found one of the exact case, this is the result
                            returnItem = secondItem;
                            lastRow = SecondRow;
                        }
                        else
                        {
                            // didn't find one of exact case, default to the case insensitive
                            // we found
                            returnItem = FirstItem;
                            lastRow = FirstRow;
                        }
                    }
                }
                // set case sensitivity back to what it was
                m_controller.CaseSensitive = sensitive;

                // Selects the chosen row; with no match the current cell returns to row 0 and
                // nothing stays selected.
                if (returnItem != null)
                {
                    dataGridView1.CurrentCell = dataGridView1.Rows[lastRow].Cells[0];
                    dataGridView1.Rows[lastRow].Selected = true;
                }
                else
                {
                    // reset the current row to the top
                    dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
                    dataGridView1.ClearSelection();
                }
            }
            else
            {
                returnItem = Search(partialValue, allowPartialMatch);
            }
            return returnItem;
        }


        /// <summary>
        /// Allows developer to inject their own sort buttons into the tool strip
        /// </summary>
        /// <param name="newSortButton"></param>
        public void AddSortButton(ToolStripButton newSortButton)
        {
            // The new button goes into the toolstrip just after the item that is the last entry in
            // m_SortButtons.
            int insertIndex = toolStrip1.Items.IndexOf(m_SortButtons[m_SortButtons.Count -  1]) + 1;
            // Starts hidden and disabled; UpdateSortButtonVisibility shows it only when its list
            // position matches the current sort position.
            newSortButton.Enabled = false;
            newSortButton.Visible = false;
            newSortButton.Click += buttonSort_Click;
            // Inserting at Count - 1 keeps the previously last sort button at the end of the list.
            m_SortButtons.Insert(m_SortButtons.Count - 1, newSortButton);
            this.toolStrip1.Items.Insert(insertIndex, newSortButton);
        }

        /// <summary>
        /// Allows developer to remove sort buttons from the tool strip
        /// </summary>
        /// <param name="sortButton"></param>
        public void RemoveSortButton(ToolStripButton sortButton)
        {
            // Detaches the handler first, so the button does nothing once it is removed from the
            // list and toolstrip.
            sortButton.Click -= buttonSort_Click;
            m_SortButtons.Remove(sortButton);
            this.toolStrip1.Items.Remove(sortButton);
        }

        /// <summary>
        /// Called when [sort column changed].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnSortColumnChanged(EventArgs e)
        {
            // Does nothing, raises no event and sorts nothing unless the controller reports a
            // sortable column and a sort column is set.
            if (m_controller.anySortableColumns && SortColumn >= 0)
            {
                UpdateSortButtonVisibility();

                // The chosen column's name goes first, then every other sortable column in grid
                // order. E.g. with A and B sortable, C not, and SortColumn = 1, the list is ["B",
                // "A"].
                List<string> sortArguments = new List<string>();
                sortArguments.Add(this.Columns[SortColumn].Name);
                for (int columnLp = 0; columnLp < dataGridView1.Columns.Count; columnLp++)
                {
                    DataGridViewColumn thisColumn = dataGridView1.Columns[columnLp];
                    if (thisColumn.SortMode != DataGridViewColumnSortMode.NotSortable)
                    {
                        if (thisColumn != this.Columns[SortColumn])
                        {
                            sortArguments.Add(thisColumn.Name);
                        }
                    }
                }
                // Column 0's name is passed as the first argument, apart from the ordered list,
                // and the order is always ascending.
                m_controller.Sort(Columns[0].Name, sortArguments.ToArray(), SortOrder.Ascending);

                // call this last to avoid any possibly unneeded event handling
                {
                    SafeDelegate callNotify = m_SortColumnChanged;
                    if (callNotify != null)
                    {
                        callNotify.Invoke(new object[] { this, e });
                    }
                }
            }
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            // Uses the controller to find the base's SelectedItem in column 0, with no partial
            // matching allowed.
            object selectedItem = m_controller.SelectItem(dataGridView1.Columns[0].Name, SelectedItem, false);
            //This is possible if the amount is not selectable item in this case we don't want to override the SelectedValue
            if (m_SelectedItem != null || selectedItem == null)
            {
                m_SelectedItem = selectedItem;
            }

            // With no stored item, the grid shows row 0 as current but nothing selected.
            if (m_SelectedItem == null && dataGridView1.Rows.Count > 0)
            {
                // no match available, use the default grid selection
                dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
                dataGridView1.ClearSelection();
            }

            // The base is always notified, whether or not a match was found.
            base.OnSelectionChanged(EventArgs.Empty);
        }

        protected virtual void OnCancelButtonPressed(EventArgs e)
        {
            // user cancelled, so we will close without a result
            Hide(SageDropControlHostClosedReason.Unknown);
        }

        protected virtual void OnOKButtonPressed(EventArgs e)
        {
            if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count > 0)
            {
                // Stores the row index and column 0's cell value before Hide runs, so listeners on
                // close can read them.
                SelectedIndex = dataGridView1.SelectedRows[0].Index;

                SelectedItem = dataGridView1.SelectedRows[0].Cells[0].Value;
            }
            else
            {
                SelectedIndex = -1;
            }

            Hide(SageDropControlHostClosedReason.Accepted);
        }

        protected virtual void OnNewButtonPressed(EventArgs e)
        {
            SafeDelegate callNotify = m_NewButtonPressed;
            if (callNotify != null)
            {
                callNotify.Invoke(new object[] { this, e });
            }
        }

        protected virtual void OnSearchStringChanged(EventArgs e)
        {
            // Moves the current cell to the selected row so the next search starts just after it;
            // with no selection it clears the current cell so the search starts at row 0.
            if (dataGridView1.RowCount > 0)
            {
                if ((dataGridView1.SelectedRows != null) && (dataGridView1.SelectedRows.Count > 0))
                {
                    dataGridView1.CurrentCell = dataGridView1.SelectedRows[0].Cells[0];
                }
                else
                {
                    dataGridView1.CurrentCell = null;
                }
            }
            OnNextButtonPressed(e);
        }

        protected virtual void OnFindButtonPressed(EventArgs e)
        {
            // Subscribers run before the dialog opens.
            SafeDelegate callNotify = m_FindButtonPressed;
            if (callNotify != null)
            {
                callNotify.Invoke(new object[] { this, e });
            }

            SDEFindDlg findDialog = new SDEFindDlg();
            findDialog.SearchString = m_SearchString;
            findDialog.Shown += new EventHandler(FindDialog_Shown);
            findDialog.FormClosing += new FormClosingEventHandler(FindDialog_FormClosing);
            // While the dialog is modal, this control is disabled and m_findOpen keeps
            // SetVisibleCore from hiding it.
            this.m_findOpen = true;
            this.Enabled = false;
            SDEFind.CheckState = CheckState.Unchecked;
            if (findDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Only OK changes the text; setting the property runs a search at once.
                SearchString = findDialog.SearchString;
            }
            this.m_findOpen = false;
            // Gives focus back to the parent once the dialog has closed.
            this.Parent.Focus();
            // Removing a new delegate works because delegates are equal when they share a target
            // and a method.
            findDialog.Shown -= new EventHandler(FindDialog_Shown);
            findDialog.FormClosing -= new FormClosingEventHandler(FindDialog_FormClosing);

            SDEFind.Invalidate();

        }

        protected virtual void OnNextButtonPressed(EventArgs e)
        {
            int row = -1;
            // Now search for the record we have captured to the top
            if (string.IsNullOrEmpty(m_SearchString) == false)
            {
                // The search starts one row after the current cell, or at row 0 when there is
                // none.
                int startLocation = 0;
                if (dataGridView1.CurrentCell != null)
                {
                    startLocation = dataGridView1.CurrentCell.RowIndex + 1; // start with
                }
                row = m_controller.SearchGrid(startLocation, m_SearchString);

                // Wrap back around to the top of the list if we did not find a match
                if (row == -1 && startLocation != 0)
                {
                    row = m_controller.SearchGrid(0, m_SearchString);
                }

                if (row != -1)
                {
                    dataGridView1.CurrentCell = dataGridView1.Rows[row].Cells[0];
                    dataGridView1.Rows[row].Selected = true;
                }
            }
            // Next stays enabled only while there is search text and the last search found a row,
            // so a failed search disables it.
            this.SDENext.Enabled = (!string.IsNullOrEmpty(this.SearchString)) && (row > -1);
        }

        protected virtual void OnSortButtonPressed(EventArgs e)
        {
            // Steps forward from the current sort column, wrapping past the last column to 0,
            // until it reaches a sortable column. E.g. with three columns, column 1 not sortable
            // and SortColumn 0, it stops at 2; from 2 it wraps to 0.
            int searchIndex = SortColumn;
            do
            {
                searchIndex += 1;
                if (searchIndex >= dataGridView1.Columns.Count) { searchIndex = 0; }
            } while (dataGridView1.Columns[searchIndex].SortMode == DataGridViewColumnSortMode.NotSortable);
            this.SortColumn = searchIndex;

        }

        protected virtual void OnHelpButtonPressed(EventArgs e)
        {
            SafeDelegate callNotify = m_HelpButtonPressed;
            if (callNotify != null)
            {
                callNotify.Invoke(new object[] { this, e });
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Row height depends on the font, so a font change has to recompute it.
            ResetRowHeight();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // This is the first point where the handle exists, which ResetRowHeight requires.
            ResetRowHeight();
        }

        protected virtual void OnCurrentRowChanged(EventArgs e)
        {
            SafeDelegate callNotify = m_CurrentRowChanged;
            if (callNotify != null)
            {
                callNotify.Invoke(new object[] { this, e });
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            // While the find dialog is open, any request to hide is turned into show.
            base.SetVisibleCore(m_findOpen || value);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEWHEEL)
            {
                // Sends the wheel message to the grid so the list scrolls while this host has the
                // message. The grid's result is stored, and the base WndProc still runs
                // afterwards.
                m.Result = new IntPtr(Win32.SendMessage(dataGridView1.Handle, m.Msg, unchecked((int)m.WParam.ToInt64()), m.LParam.ToInt32()));
            }
            base.WndProc(ref m);
        }
        void dataGridView1_CurrentCellChanged(object sender, EventArgs e)
        {
            // Repaints this control and all its children whenever the current cell moves.
            Invalidate(true);

            // CurrentRowChanged is raised only while the control is visible, so grid changes made
            // while hidden produce no event.
            if (Visible)
            {
                OnCurrentRowChanged(EventArgs.Empty);
            }
        }

        void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // With nothing selected, Up or Down selects row 0. Marking the key handled stops the
            // grid from moving a further row.
            if (dataGridView1.SelectedRows == null || dataGridView1.SelectedRows.Count == 0)
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    if (dataGridView1.Rows.Count > 0)
                    {
                        dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
                        dataGridView1.Rows[0].Selected = true;
                        e.Handled = true;
                    }
                }
            }
        }

        void dataGridView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A left release inside the grid's client area accepts the row as if OK were
                // pressed.
                if (dataGridView1.ClientRectangle.Contains(e.Location))
                {
                    this.buttonOk_Click(sender, e);
                }
            }
        }

        void m_controller_ValueNeeded(object sender, VirtualGridControllerValueEventArgs e)
        {
            OnValueNeeded(e);
        }

        /// <summary>
        /// If the find dialog loses activation, it is closed and the whole drop is cancelled.
        /// </summary>
        void FindDialog_Deactivate(object sender, EventArgs e)
        {
            Form fm = sender as Form;
            if (fm != null)
            {
                fm.Close();
                OnCancelButtonPressed(e);
            }
        }

        void FindDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the find flag and re-enables this control before ShowDialog returns, and
            // removes the Deactivate hook added in FindDialog_Shown.
            this.m_findOpen = false;
            this.Enabled = true;
            Form fm = sender as Form;
            if (fm != null)
            {
                fm.Deactivate -= new EventHandler(FindDialog_Deactivate);
            }
        }

        /// <summary>
        /// Deactivate is hooked only after the dialog is shown, which keeps it from firing while
        /// the dialog is still opening.
        /// </summary>
        void FindDialog_Shown(object sender, EventArgs e)
        {
            Form fm = sender as Form;
            if (fm != null)
            {
                fm.Deactivate += new EventHandler(FindDialog_Deactivate);
            }
        }

        #region Buttons
        private void buttonOk_Click(object sender, EventArgs e)
        {
            OnOKButtonPressed(e);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            OnCancelButtonPressed(e);
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            OnNewButtonPressed(e);
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            OnFindButtonPressed(e);
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            OnNextButtonPressed(e);
        }

        private void buttonSort_Click(object sender, EventArgs e)
        {
            OnSortButtonPressed(e);
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            OnHelpButtonPressed(e);
        }


        /// <summary>
        /// Exactly one sort button is shown and enabled when sorting is on, the one whose list
        /// position matches currentSortButtonIndex; when sorting is off, none are.
        /// </summary>
        protected void UpdateSortButtonVisibility()
        {
            int visSortButtonIndex = -1;
            if (m_sortEnabled)
            {
                visSortButtonIndex = currentSortButtonIndex;
            }

            for (int buttonLp = 0; buttonLp < m_SortButtons.Count; buttonLp++)
            {
                m_SortButtons[buttonLp].Visible = (visSortButtonIndex == buttonLp);
                m_SortButtons[buttonLp].Enabled = (visSortButtonIndex == buttonLp);
            }
        }

        /// <summary>
        /// Computes the maximum height the font permits and ensures no cells are larger
        /// </summary>
        protected void ResetRowHeight()
        {
            // CreateGraphics needs a window handle, so nothing happens until the control is
            // created.
            if (this.Created && this.IsHandleCreated)
            {
                //
                // set a default value in the event there are no columns (common with business attributes)
                int rowHeight = dataGridView1.RowTemplate.Height;
                using (Graphics graph = this.CreateGraphics())
                {
                    // The height of a capital W in the control's font becomes the row template
                    // height.
                    rowHeight = Convert.ToInt32(graph.MeasureString("W", this.Font).Height);
                }

                // Attempt to force a full recalculation of the rownheight automatically
                IBasicList currentSource = m_controller.DataSource;
                // Detaching and reattaching the source makes the controller rebuild its rows with
                // the new template height.
                m_controller.DataSource = null;
                dataGridView1.RowTemplate.Height = rowHeight;
                m_controller.DataSource = currentSource;
            }
        }

        /// <summary>
        /// Counts the sortable columns from 0 up to and including SortColumn, minus one, then
        /// clamps the result to the list of sort buttons. E.g. with columns 0 and 2 sortable and
        /// SortColumn 2, the count is 2, giving index 1 for SDESort2. SortColumn -1 gives 0, and a
        /// third sortable column with two buttons clamps to 1.
        /// </summary>
        protected int currentSortButtonIndex
        {
            get
            {
                int visSortButtonIndex = -1;
                for (int loopCols = 0; loopCols <= SortColumn; loopCols++)
                {
                    if (dataGridView1.Columns[loopCols].SortMode != DataGridViewColumnSortMode.NotSortable)
                    {
                        visSortButtonIndex += 1;
                    }
                }

                if (visSortButtonIndex < 0)
                {
                    visSortButtonIndex = 0;
                }
                else if (visSortButtonIndex >= m_SortButtons.Count)
                {
                    visSortButtonIndex = m_SortButtons.Count - 1;
                }

                return visSortButtonIndex;
            }
        }
        #endregion Buttons
        #region Designer Generated Code
        /// <summary>
        /// Builds the toolstrip, a one-pixel divider and a read-only, full-row, virtual-mode grid.
        /// The grid starts with a 14 pixel row template that ResetRowHeight later replaces, Next
        /// starts disabled and SDESort2 starts hidden. Docked controls lay out from the end of the
        /// Controls collection, so the toolstrip docks at the bottom first, the divider sits above
        /// it, and the grid fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new Sage.Zenvato.UI.Controls.BaseZenvatoToolstrip();
            this.SDEOK = new System.Windows.Forms.ToolStripButton();
            this.SDECancel = new System.Windows.Forms.ToolStripButton();
            this.SDENew = new System.Windows.Forms.ToolStripButton();
            this.SDEFind = new System.Windows.Forms.ToolStripButton();
            this.SDENext = new System.Windows.Forms.ToolStripButton();
            this.SDESort1 = new System.Windows.Forms.ToolStripButton();
            this.SDESort2 = new System.Windows.Forms.ToolStripButton();
            this.SDEHelp = new System.Windows.Forms.ToolStripButton();
            this.m_divider = new System.Windows.Forms.Control();
            this.dataGridView1 = new Sage.Zenvato.UI.Controls.RalnefenGridView.BaseRalnefenGrid();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Dock = DockStyle.Bottom;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.SDEOK,
            this.SDECancel,
            this.SDEFind,
            this.SDENext,
            this.SDENew,
            this.SDESort1,
            this.SDESort2,
            this.SDEHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 145);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ShowItemToolTips = false;
            this.toolStrip1.Size = new System.Drawing.Size(333, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.TabStop = false;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // SDEOK
            // 
            this.SDEOK.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SDEOK.ImageScaling = ToolStripItemImageScaling.None;
            this.SDEOK.ImageTransparentColor = Color.Silver;
            this.SDEOK.Name = "SDEOK";
            this.SDEOK.Size = new System.Drawing.Size(23, 22);
            this.SDEOK.Text = "OK";
            this.SDEOK.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // SDECancel
            // 
            this.SDECancel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SDECancel.ImageScaling = ToolStripItemImageScaling.None;
            this.SDECancel.ImageTransparentColor = Color.Silver;
            this.SDECancel.Name = "SDECancel";
            this.SDECancel.Size = new System.Drawing.Size(23, 22);
            this.SDECancel.Text = "Cancel";
            this.SDECancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SDENew
            // 
            this.SDENew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SDENew.ImageScaling = ToolStripItemImageScaling.None;
            this.SDENew.ImageTransparentColor = Color.Silver;
            this.SDENew.Name = "SDENew";
            this.SDENew.Size = new System.Drawing.Size(23, 22);
            this.SDENew.Text = "New";
            this.SDENew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // SDEFind
            // 
            this.SDEFind.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SDEFind.ImageScaling = ToolStripItemImageScaling.None;
            this.SDEFind.ImageTransparentColor = Color.Silver;
            this.SDEFind.Name = "SDEFind";
            this.SDEFind.Size = new System.Drawing.Size(23, 22);
            this.SDEFind.Text = "Find";
            this.SDEFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // SDENext
            // 
            this.SDENext.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SDENext.Enabled = false;
            this.SDENext.ImageScaling = ToolStripItemImageScaling.None;
            this.SDENext.ImageTransparentColor = Color.Silver;
            this.SDENext.Name = "SDENext";
            this.SDENext.Size = new System.Drawing.Size(23, 22);
            this.SDENext.Text = "Next";
            this.SDENext.ToolTipText = "Next";
            this.SDENext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // SDESort1
            // 
            this.SDESort1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SDESort1.ImageScaling = ToolStripItemImageScaling.None;
            this.SDESort1.ImageTransparentColor = Color.Silver;
            this.SDESort1.Name = "SDESort1";
            this.SDESort1.Size = new System.Drawing.Size(23, 22);
            this.SDESort1.Text = "Sort";
            this.SDESort1.Click += new System.EventHandler(this.buttonSort_Click);
            // 
            // SDESort2
            // 
            this.SDESort2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SDESort2.ImageScaling = ToolStripItemImageScaling.None;
            this.SDESort2.ImageTransparentColor = Color.Silver;
            this.SDESort2.Name = "SDESort2";
            this.SDESort2.Size = new System.Drawing.Size(23, 22);
            this.SDESort2.Text = "Sort";
            this.SDESort2.ToolTipText = "Sort";
            this.SDESort2.Visible = false;
            this.SDESort2.Click += new System.EventHandler(this.buttonSort_Click);
            // 
            // SDEHelp
            // 
            this.SDEHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SDEHelp.ImageScaling = ToolStripItemImageScaling.None;
            this.SDEHelp.ImageTransparentColor = Color.Silver;
            this.SDEHelp.Name = "SDEHelp";
            this.SDEHelp.Size = new System.Drawing.Size(23, 22);
            this.SDEHelp.Text = "Help";
            this.SDEHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // m_divider
            // 
            this.m_divider.BackColor = Color.Black;
            this.m_divider.Dock = DockStyle.Bottom;
            this.m_divider.Location = new System.Drawing.Point(0, 144);
            this.m_divider.Name = "m_divider";
            this.m_divider.Size = new System.Drawing.Size(333, 1);
            this.m_divider.TabIndex = 0;
            this.m_divider.TabStop = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = SystemColors.Window;
            this.dataGridView1.BorderStyle = BorderStyle.None;
            this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;            
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.GridColor = SystemColors.Window;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
            this.dataGridView1.RowTemplate.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.RowTemplate.Height = 14;
            this.dataGridView1.RowTemplate.ReadOnly = true;
            this.dataGridView1.ScrollBars = ScrollBars.Vertical;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellErrors = false;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.Size = new System.Drawing.Size(333, 144);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.TabStop = false;
            this.dataGridView1.VirtualMode = true;
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(dataGridView1_MouseUp);
            // 
            // VirtualSDEList
            // 
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.m_divider);
            this.Controls.Add(this.toolStrip1);
            this.Size = new System.Drawing.Size(335, 172);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Designer Generated Code
    }

}
