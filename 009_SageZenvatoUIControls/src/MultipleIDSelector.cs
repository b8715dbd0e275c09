using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Multipe Id Selector.
    /// </summary>
    [DesignTimeVisible(true)]
    public class MultipleIDSelector : ZenvatoUserControl
    {
        /// <summary>
        /// Creates and initializes a new instance of the Multiple Id Selector class.
        /// </summary>
        public MultipleIDSelector()
        {
            // InitializeComponent must run first, because the controller and every handler below
            // attach to dataGridView1, which it creates.
            InitializeComponent();
            // The checked-key table must exist before any handler or property can run, since none
            // of them test it for null.
            m_checkedItems = new Hashtable();
            m_controller = new VirtualGridController(this.dataGridView1);
            // The grid is in virtual mode, so the check column and the driver's variable columns
            // get their cell values only through this event.
            m_controller.ValueNeeded += new ValueNeededEventHander(m_controller_ValueNeeded);
            this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(dataGridView1_CellValueChanged);
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView1_CellDoubleClick);
            this.dataGridView1.CellMouseUp += new DataGridViewCellMouseEventHandler(dataGridView1_CellMouseUp);
            this.dataGridView1.RowPrePaint += new DataGridViewRowPrePaintEventHandler(dataGridView1_RowPrePaint);
            this.dataGridView1.KeyPress += new KeyPressEventHandler(dataGridView1_KeyPress);
            this.dataGridView1.Enter += new EventHandler(dataGridView1_Enter);
            this.dataGridView1.Leave += new EventHandler(dataGridView1_Leave);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the MultipleIDSelector and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Other managed objects are touched only when disposing is true, never on the
            // finalizer path.
            if (disposing)
            {
                if (m_gridDriver != null)
                {
                    // Detaching stops the driver from calling back into a disposed control.
                    // Removal with a new delegate works because delegates compare equal by target
                    // and method.
                    m_gridDriver.DataChanged -= new EventHandler(m_gridDriver_DataChanged);
                    m_gridDriver = null;
                }

                if (m_controller!= null)
                {
                    m_controller.ValueNeeded -= new ValueNeededEventHander(m_controller_ValueNeeded);
                    m_controller.Dispose();
                    m_controller = null;
                }

                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        // The VirtualGridContoller manages exchange of data between this user control
        // and its containing dialog.
        private VirtualGridController m_controller;

        // In this generic implementatation the EntityGridDriver is abstract.
        // Concrete implementation will provide a table specific grid driver that
        // will provide a table specific list to this class. It will be used as
        // the data source for the virtual grid.
        private EntityGridDriver m_gridDriver;

        /// <summary>
        /// Drops checked keys whose records are gone. Fail removes the key, NotSupported falls back
        /// to a scan of the grid's key column, and any other result keeps it. Keys are gathered
        /// first and removed afterwards because a Hashtable cannot change while its Keys are being
        /// enumerated.
        /// </summary>
        private void RefreshCheckedItems()
        {
            // Keep a list of stale checked items.
            ArrayList staleCheckedItems = new ArrayList();

            // Refresh the checked items.
            foreach (object obj in m_checkedItems.Keys)
            {
                // With no keys checked this loop never runs, so the driver is not touched.
                EntityGridDriver.ExistanceTestResult result = m_gridDriver.EntityExists(obj);

                if (result == EntityGridDriver.ExistanceTestResult.Fail)
                {
                    staleCheckedItems.Add(obj);
                }
                else if (result == EntityGridDriver.ExistanceTestResult.NotSupported)
                {
                    bool found = false;

                    // This scan runs once per checked key, so its cost grows with checked keys
                    // times rows.
                    foreach (DataGridViewRow row in this.dataGridView1.Rows)
                    {
                        if (m_gridDriver.AreKeysEqual(row.Cells[m_gridDriver.KeyColumnIndex].Value, obj))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        staleCheckedItems.Add(obj);
                    }
                }
            }

            // Now remove the stale checked items.
            foreach (object obj in staleCheckedItems)
            {
                m_checkedItems.Remove(obj);
            }

            // Repainting makes the check cells ask ValueNeeded again, so removed keys show
            // unchecked.
            this.dataGridView1.Refresh();
        }


        /// <summary>
        /// Gets or sets the grid driver that supplies the columns and data of the grid.
        /// </summary>
        public EntityGridDriver GridDriver
        {
            get { return m_gridDriver; }
            // Order matters here. The grid and checks are cleared, and the old driver's handler is
            // removed, before the new driver is stored and bound.
            set
            {
                // Clear the grid and checked item list.
                this.dataGridView1.Rows.Clear();

                // Remove all columns except the checked items column.
                while (this.dataGridView1.Columns.Count > 1)
                {
                    // Columns are removed from the end so that column 0 stays. Everything in this
                    // class treats index 0 as the check column.
                    this.dataGridView1.Columns.RemoveAt(this.dataGridView1.Columns.Count - 1);
                }

                // Checks never carry over from one driver to the next.
                m_checkedItems.Clear();

                // Remove the EntityGridDriver notification delegate from the old grid.
                if (m_gridDriver != null)
                {
                    m_gridDriver.DataChanged -= new EventHandler(m_gridDriver_DataChanged);
                }

                // Assign the new grid driver.
                m_gridDriver = value;

                // Setting null leaves only the check column, and the controller's data source is
                // not replaced.
                if (m_gridDriver != null)
                {
                    // Generate the visible columns for the new grid driver.
                    m_gridDriver.GenerateColumns(this.dataGridView1);

                    // Add the EntityGriverDriver notification delegate to the new grid.
                    m_gridDriver.DataChanged += new EventHandler(m_gridDriver_DataChanged);

                    // Update the data source and sort
                    // we always sort ascending when we are setting the grid.
                    m_controller.DataSource = m_gridDriver.GetDataSource();
                    // The sort column name is passed for both sort arguments, and the order is
                    // always ascending.
                    m_controller.Sort(m_gridDriver.SortColumnName, m_gridDriver.SortColumnName, SortOrder.Ascending);
                
                    // CurrentCell is null when the new data source has no rows.
                    if (this.dataGridView1.CurrentCell != null)
                    {
                        this.dataGridView1.CurrentCell.Selected = true;
                    }
                }
            }
        }

        // A hashtable is used as the best way to store checked items for look up performance.
        // We only store the value of the table specific, serializable key.
        private Hashtable m_checkedItems;

        /// <summary>
        /// Gets or sets the keys of the checked items.
        /// </summary>
        public List<object> CheckedItems
        {
            // Returns a new list each time. Its order follows Hashtable enumeration, not grid
            // order or the order of checking.
            get
            {
                List<object> lst = new List<object>();

                foreach (object obj in m_checkedItems.Keys)
                {
                    lst.Add(obj);
                }

                return lst;
            }
            set 
            {
                // A null value, or no driver, is ignored and the current checks stay. Keys must be
                // non-null and distinct, because Hashtable.Add throws on a null or duplicate key.
                if (value != null && m_gridDriver != null)
                {
                    m_checkedItems.Clear();

                    foreach (object obj in value)
                    {
                        m_checkedItems.Add(obj, true);
                    }

                    // Keys with no matching record are dropped at once, so the getter returns only
                    // keys that still exist.
                    RefreshCheckedItems();
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of border used by the data grid view.
        /// </summary>
        public BorderStyle BorderStyle
        {
            get
            {
                // The null test covers reads made before InitializeComponent has created the grid.
                if (this.dataGridView1 != null)
                {
                    return this.dataGridView1.BorderStyle;
                }
                else
                {
                    return BorderStyle.FixedSingle;
                }
            }
            set
            {
                this.dataGridView1.BorderStyle = value;
            }
        }

        /// <summary>
        /// Removes all checks from our checked list.
        /// </summary>
        public void ClearCheckedItems()
        {
            // Refresh is still needed so the grid repaints every check box as cleared.
            m_checkedItems.Clear();
            RefreshCheckedItems();
        }

        private SafeDelegate m_CheckChanged;
        /// <summary>
        /// Event notification function delegate for grid data check state change.
        /// </summary>
        public event EventHandler CheckChanged
        {
            add { m_CheckChanged = SafeDelegate.CombineUnique(m_CheckChanged, value); }
            remove { m_CheckChanged = SafeDelegate.Remove(m_CheckChanged, value); }
        }


        #region Event Handlers ....................................................................

        // The VirtualGridController is requesting grid data.
        private void m_controller_ValueNeeded(object sender, VirtualGridControllerValueEventArgs e)
        {
            // Special case for header row.
            if (e.RowIndex < 0)
            {
                // Header cells have no row and so no key; they get no value.
                return;
            }

            // Special case for Check column.
            if (e.ColumnIndex == 0)
            {
                // Get the key for this row from the key column's value.
                object key = this.dataGridView1[m_gridDriver.KeyColumnIndex, e.RowIndex].Value;

                // Now ask our hash table if the key exists. If so, this row is checked.
                e.Value = m_checkedItems.Contains(key);
            }
            else if (m_gridDriver.IsColumnVariable(e.ColumnIndex))
            {
                // Only columns the driver marks as variable are filled from the data element.
                // Column 0's state comes only from the checked-key table.
                e.Value = m_gridDriver.GetVariableColumnValue(
                    e.ColumnIndex,
                    e.DataElement);
                
            }
        }

        // Someone completed editing the check state in a value cell.
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Watch cell value changes for the check column only. 
            if (e.ColumnIndex == 0 && e.RowIndex > -1)
            {
                // Get the key for this row from the key column's value.
                object key = this.dataGridView1[m_gridDriver.KeyColumnIndex, e.RowIndex].Value;

                // Add or remove the key from our holding place depending on the current state.
                if (!m_checkedItems.Contains(key))
                {
                    // Only the key's presence matters; the stored value is unused. Membership is
                    // flipped, not read from the cell, so each change in column 0 must be exactly
                    // one toggle.
                    m_checkedItems.Add(key, true);
                }
                else
                {
                    m_checkedItems.Remove(key);
                }

                // Notify the containing dialog a check change has occured.
                SafeDelegate invocation = m_CheckChanged;
                // The local copy keeps the delegate from changing between the null test and the
                // call.
                if (invocation != null)
                    invocation.Invoke(new object[] { this, e });
            }
        }

        // Someone double clicked in a value cell and we should display the edit
        // window for this ID.
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Skip the check column.
            if (e.ColumnIndex < 1 || e.RowIndex < 0)
            {
                // Column 0 and the header are excluded so that clicking a check box never opens
                // the edit window.
                return;
            }

            // Get the key for this row from the key column's value.
            object key = this.dataGridView1[m_gridDriver.KeyColumnIndex, e.RowIndex].Value;

            // Launch the grid table's edit screen.
            m_gridDriver.LaunchScreen(key, true);
        }

        /// <summary>
        /// The rebind and sort must come before RefreshCheckedItems so stale keys are tested
        /// against the new data.
        /// </summary>
        private void m_gridDriver_DataChanged(object sender, EventArgs e)
        {
            // Update the data source and sort
            // we always sort ascending when we are setting the grid.
            m_controller.DataSource = m_gridDriver.GetDataSource();
            m_controller.Sort(m_gridDriver.SortColumnName, m_gridDriver.SortColumnName, SortOrder.Ascending);

            // Refresh the checked items.
            RefreshCheckedItems();
        }


        private void dataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // The Focus part is left out, so rows never draw a focus rectangle.
            e.PaintParts = DataGridViewPaintParts.Background |
                DataGridViewPaintParts.Border |
                DataGridViewPaintParts.ContentBackground |
                DataGridViewPaintParts.ContentForeground |
                DataGridViewPaintParts.ErrorIcon |
                DataGridViewPaintParts.SelectionBackground;
        }

        private void dataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A check box cell otherwise commits only when it leaves edit mode. Committing on
            // mouse up raises CellValueChanged for every click.
            if (e.ColumnIndex == 0)
            {
                this.dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Space toggles the current row's check whatever column has focus. The cast relies on
            // ValueNeeded supplying a bool for column 0. The assignment raises CellValueChanged,
            // which updates the checked set.
            if (e.KeyChar == ' ' && this.dataGridView1.CurrentCell != null)
            {
                bool current = (bool) this.dataGridView1[0, this.dataGridView1.CurrentCell.RowIndex].Value;
                this.dataGridView1[0, this.dataGridView1.CurrentCell.RowIndex].Value = !current;
                // Handled keeps the grid from processing the same space key again.
                e.Handled = true;
            }
        }

        private void dataGridView1_Enter(object sender, EventArgs e)
        {
            // Selection is highlighted only while the grid has focus. On Leave the colors match
            // unselected cells, as in the designer defaults.
            this.dataGridView1.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            this.dataGridView1.DefaultCellStyle.SelectionForeColor = SystemColors.Window;
        }

        private void dataGridView1_Leave(object sender, EventArgs e)
        {
            this.dataGridView1.DefaultCellStyle.SelectionBackColor = SystemColors.Window;
            this.dataGridView1.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
        }
        #endregion .................................................................................


        #region Component Designer generated code (suggested)      
		
		/// <summary> 
		/// Required designer variable. 
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnCheck;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            DataGridViewCellStyle cellStyle1 = new DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnCheck});
            cellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle1.BackColor = SystemColors.Window;
            cellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cellStyle1.ForeColor = SystemColors.ControlText;
            cellStyle1.SelectionBackColor = SystemColors.Window;
            cellStyle1.SelectionForeColor = SystemColors.ControlText;
            cellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = cellStyle1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(394, 190);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.VirtualMode = true;
            // 
            // ColumnCheck
            // 
            this.ColumnCheck.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnCheck.HeaderText = "Check";
            this.ColumnCheck.Name = "ColumnCheck";
            this.ColumnCheck.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnCheck.Width = 35;
            // 
            // MultipleIDSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "MultipleIDSelector";
            this.Size = new System.Drawing.Size(394, 190);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
