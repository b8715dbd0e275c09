/*
 * Employee drop-down entry control on EntitySDE that can leave sales reps out of its list. It also
 * gives callers direct list access: the row count, the row matching the current text, and any cell
 * as a string. Changing ExcludeSalesReps rebuilds the data source through ApplyFilter and
 * CreateDataSource, and CreateDataSource attaches an exclude filter. SelectedIndex and
 * GetListValue resolve column properties through GetPropertyDescriptor, which caches
 * PropertyDescriptors by name. Find scans the rows for a case-insensitive match while holding a
 * lock on the control.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for EmployeeSDEControl.
	/// </summary>
	[  DesignTimeVisible(true)] 
	public class EmployeeSDEControl : Sage.Zenvato.UI.Controls.EntitySDE
	{
        /// <summary>
        /// Cache of PropertyDescriptors keyed by property name, filled lazily by
        /// GetPropertyDescriptor. Descriptors are taken from the first row of the list, so each
        /// cached entry is reused for every row.
        /// </summary>
        private Hashtable m_ColumnProperties = new Hashtable();

		#region Constructor
		public EmployeeSDEControl() : base(new MiniEmployee())
		{
			DropBoxSize = new System.Drawing.Size(492, 190);
            MaxLength = 20;

            AddColumn("colID", "ID", true, 111);
			AddColumn("colName", "EmployeeName", true, 211);
			AddColumn("colAddress1", "Address1", false, 151);

            EditEnabled = false;
		}
		#endregion

		private bool m_ExcludeSalesReps;
		/// <summary>
		/// Set to true to exclude sales reps from the control's contents
		/// </summary>
        [Category("Data"),
		Description("Should Sales Reps be excluded?"),
		DefaultValue(false)]
		public bool ExcludeSalesReps
		{
			get
			{
				return m_ExcludeSalesReps;
			}
			set
			{
				// Only a real change rebuilds the list, so setting the same value again causes no
				// reload.
				if(m_ExcludeSalesReps != value)
				{
					m_ExcludeSalesReps = value;
					ApplyFilter();
				}
			}
		}
        /// <summary>
        /// 
        /// Indicator that a cell value is required.  For the address column
        /// the inactive cue is shown for inactive employees.
        /// </summary>
        /// <param name="e">An instance of VirtualGridControllerValueEventArgs</param>
        /// <seealso cref="ZenvatoVirtualGridController.OnValueNeeded"/>
        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            base.OnValueNeeded(e);
            if (e.ColumnIndex == Columns["colAddress1"].Index) // Is the address column.
            {
                MiniEmployee dataElem = e.DataElement as MiniEmployee;
                if (dataElem != null && dataElem.Inactive)
                {
                    e.Value = s_inactiveCue;
                }
            }
        }

        protected override void LaunchEditScreen(string ID, bool modal)
        {
            LaunchUnmanagedWindow.LaunchEmployeeWindow(new string[]{ID}, modal);
        }

        protected override bool ItemExistsInDatabase(string entry)
        {
            return MiniEmployee.DoesMiniEmployeeExist(entry);
        }

        protected override string GetExistingID(string entry)
		{
			string retVal = string.Empty;
            MiniEmployee dataElem = new MiniEmployee();
			try
			{
				dataElem.Load(new KeyInfo<String>(entry));
				retVal = dataElem.ID;
			}
			catch(RecordNotFoundException e)
			{
                //If the data element does not exists we need not do anything.
			}
			return retVal;
		}
		/// <summary>
		/// Rebuilds only when a data source already exists. Before that, the flag is just stored,
		/// and CreateDataSource reads it when the list is first built.
		/// </summary>
		protected void ApplyFilter()
		{
			if(DataSource != null)
			{
				DataSource = CreateDataSource();
			}
		}
		protected override EntityList CreateDataSource()
		{
            MiniEmployeeList newDS = new MiniEmployeeList(true, false);

			// With ExcludeSalesReps set, an exclude-type sales rep filter is attached to the new
			// list. Otherwise the list is returned unfiltered.
			if(m_ExcludeSalesReps && newDS != null)
			{
				 Zenvato.BusinessLogic.Filter.AMNotificationAwareSalesRepFilter filter  = new BusinessLogic.Filter.AMNotificationAwareSalesRepFilter(); 				 
				filter.FilterType = Zenvato.Common.Filter.SalesRepFilter.SalesRepFilterType.Exclude;
				
				newDS.Filter = filter;
			}
            return newDS;
		}
        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return MiniEmployee.EnumFromPropertyName(propertyName);
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SuspendUpdates
        {
            // Write-only switch. Setting true stops the current MiniEmployeeList from reloading
            // keys on saved, deleted and updated events, and calls AttachToEntityListEvents with
            // false. Setting false turns both back on. It does nothing when the data source is not
            // a MiniEmployeeList.
            set
            {
                MiniEmployeeList mel = DataSource as MiniEmployeeList;
                if (mel != null)
                {
                    mel.ReloadKeysOnSavedAndDeletedEvent = !value;
                    mel.ReloadKeysOnUpdatedEvent = !value;
                    AttachToEntityListEvents(mel, !value);
                }
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get
            {
                // Returns -1 when the list is empty or when no row's first-column value equals the
                // text, ignoring case. For example, text "abc" with rows "X1" and "ABC" gives 1.
                int index = -1;
                if (DataSource.Count > 0)
                {
                    System.ComponentModel.PropertyDescriptor pd = GetPropertyDescriptor(DataSource[0], Columns[0].DataPropertyName);

                    if (pd != null)
                    {
                        Find(pd, this.Text, out index);
                    }
                }
                return index;
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Count
        {
            get
            {
                return DataSource.Count;
            }
        }

        /// <summary>
        /// nRow and nCol are not range-checked. The cell is read through the descriptor for column
        /// nCol, found on row 0, and converted with ToString. An empty list gives an empty string.
        /// </summary>
        public string GetListValue(int nRow, int nCol)
        {
            string retVal = string.Empty;
            if (DataSource.Count > 0)
            {
                System.ComponentModel.PropertyDescriptor pd = GetPropertyDescriptor(DataSource[0], Columns[nCol].DataPropertyName);

                if (pd != null)
                {
                    retVal = pd.GetValue(DataSource[nRow]).ToString();
                }
            }
            return retVal;
        }

        private System.ComponentModel.PropertyDescriptor GetPropertyDescriptor(object dataElement, string PropertyName)
        {
            System.ComponentModel.PropertyDescriptor pd = null;
            // The first lookup for a name queries TypeDescriptor and caches the result only if it
            // is non-null. A name that resolves to null is queried again on every call.
            if (!m_ColumnProperties.Contains(PropertyName))
            {
                pd = System.ComponentModel.TypeDescriptor.GetProperties(dataElement)[PropertyName];
                if (pd != null)
                {
                    m_ColumnProperties.Add(PropertyName, pd);
                }
            }
            else
            {
                pd = m_ColumnProperties[PropertyName] as System.ComponentModel.PropertyDescriptor;
            }
            
            return pd;
        }

        /// <summary>
        /// Compares each row's property value with value, both upper-cased, and stops at the first
        /// match. It returns that row's property text in its original case and sets rowIndex to the
        /// row's position. It returns null and -1 when value is null, the list is missing or empty,
        /// or nothing matches. The scan holds Monitor on this control, and the lock is released in
        /// finally.
        /// </summary>
        public object Find(System.ComponentModel.PropertyDescriptor barProp, object value, out int rowIndex)
        {
            rowIndex = -1;
            object retObj = null;
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((value != null) && (DataSource != null) && (DataSource.Count > 0))
                {
                    string sValue = value.ToString().ToUpper();
                    object obj = null;
                    string ss = null;
                    // The condition retObj == null ends the loop right after the first match, so
                    // rowIndex is the lowest matching row.
                    for (int i = 0, count = DataSource.Count; i < count && retObj == null; i++)
                    {
                        obj = DataSource[i];
                        ss = barProp.GetValue(obj).ToString();
                        if (ss.ToUpper() == sValue)
                        {
                            retObj = ss;
                        }
                        if (retObj != null)
                        {
                            rowIndex = i;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
            return retObj;
        }
    }
}
