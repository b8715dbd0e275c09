using System;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// Cell for showing a ZenvatoAutoFillComboBox in a DataGridView
    /// </summary>
    public class ZenvatoAutoFillComboBoxExGridCell : SageTextBoxGridCell
    {
        /// <summary>
        /// Null means the cell has no data source of its own and falls back to the owning column,
        /// or to a query on AutoFillSource.
        /// </summary>
        private DataTable m_datasource;
        private string m_displayMember;
        /// <summary>
        /// Used to sync the value being processed when there are row collection refreshes
        /// </summary>
        protected AutoFillQueryManager.AutoFillSourceType m_afSource;
        /// <summary>
        /// ZZZ_UNKNOWN_SOURCE marks "not set on the cell", so the getter falls back to the owning
        /// column's source.
        /// </summary>
        private AutoFillQueryManager.AutoFillSourceType m_AutoFillSource = AutoFillQueryManager.AutoFillSourceType.ZZZ_UNKNOWN_SOURCE;
        
        #region Constructors/Dispose
        /// <summary>
        /// Base Constructor for the cell class
        /// </summary>
        public ZenvatoAutoFillComboBoxExGridCell()
            : base()
        {
        }
        #endregion Constructors/Dispose
        #region Public interface
        #region Properties
        /// <summary>
        /// The type of control this cell hosts
        /// </summary>
        public override Type EditType
        {
			get {return typeof(ZenvatoAutoFillComboBox);}
        }
        /// <summary>
        /// The source to be used to fill the control drop down list.
        /// </summary>
        [Category("Data")]
        [Description("The source to be used to fill the control drop down list.")]
        public AutoFillQueryManager.AutoFillSourceType AutoFillSource
        {
            get 
            { 
                // A source set on the cell wins over the column's; the column is only consulted
                // while the cell's value is still the unknown marker.
                AutoFillQueryManager.AutoFillSourceType afSource = m_AutoFillSource;
                if (afSource == AutoFillQueryManager.AutoFillSourceType.ZZZ_UNKNOWN_SOURCE)
                {
                    // The cast yields null when the cell sits in an ordinary column, and the
                    // unknown marker is then returned unchanged.
                    ZenvatoAutoFillComboBoxExGridColumn col = this.OwningColumn as ZenvatoAutoFillComboBoxExGridColumn;
                    if (col != null)
                    {
                        afSource = col.AutoFillSource;
                    }
                }
                return afSource; 
            }
            set { m_AutoFillSource = value; }
        }
        /// <summary>
        /// Used to determine what data is returned from the call to ReadData.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DataTable AutoFillDataSource
        {
            get 
            {
                // Precedence is the cell's own table, then the owning column's table, then a fresh
                // query built from AutoFillSource.
                DataTable datasource = m_datasource;
                if (datasource == null)
                {
                    ZenvatoAutoFillComboBoxExGridColumn col = this.OwningColumn as ZenvatoAutoFillComboBoxExGridColumn;
                    if (col != null)
                    {
                        // The column's table is returned without being copied into m_datasource,
                        // so every read goes back to the column.
                        datasource = col.AutoFillDataSource;
                    }
                    else if (this.AutoFillSource != AutoFillQueryManager.AutoFillSourceType.ZZZ_UNKNOWN_SOURCE)
                    {
                        // cell isn't using a column to get the data, create a autofill data to retrieve the data
                        AutoFillQueryManager aqm = new AutoFillQueryManager(this.AutoFillSource);
                        // The query result and its display member are stored together, so the
                        // DisplayMember getter does not run a second query.
                        this.AutoFillDataSource = aqm.AutoFill();
                        this.DisplayMember = aqm.DisplayMember;
                        // This reads the field just set rather than the property, which would
                        // start the fallback again if the query returned null.
                        datasource = m_datasource;
                    }
                }
                // This is null when there is no matching column and the source is still the
                // unknown marker.
                return datasource;                
            }
            set 
            { 
                m_datasource = value; 
            }
        }
        /// <summary>
        /// The name of the column that should be displayed in the drop-down portion of the control
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayMember
        {
            get 
            { 
                // An empty name is treated the same as an unset one, so assigning an empty string
                // does not stop the fallback.
                string displayMember = m_displayMember;
                if (String.IsNullOrEmpty(displayMember))
                {
                    ZenvatoAutoFillComboBoxExGridColumn col = this.OwningColumn as ZenvatoAutoFillComboBoxExGridColumn;
                    if (col != null)
                    {
                        displayMember = col.DisplayMember;
                    }
                    else if (this.AutoFillSource != AutoFillQueryManager.AutoFillSourceType.ZZZ_UNKNOWN_SOURCE)
                    {
                        // cell isn't using a column to get the data, create a autofill data to retrieve the data
                        AutoFillQueryManager aqm = new AutoFillQueryManager(this.AutoFillSource);
                        // This fills both the data source and the display member, the same way the
                        // AutoFillDataSource getter does.
                        this.AutoFillDataSource = aqm.AutoFill();
                        this.DisplayMember = aqm.DisplayMember;
                        // This reads the field so that an empty display member from the query does
                        // not loop back into this getter.
                        displayMember = m_displayMember;
                    }                    
                }
                return displayMember;
            }
            set 
            { 
                m_displayMember = value; 
            }
        }
        #endregion Properties
        #region Overrides
        /// <inheritdoc />
        public override object Clone()
        {
			// The base clone does not carry these private fields, so they are copied by hand. The
			// cast relies on the base returning this type.
			ZenvatoAutoFillComboBoxExGridCell cell = base.Clone() as ZenvatoAutoFillComboBoxExGridCell;
			cell.m_datasource = m_datasource;
			cell.m_displayMember = m_displayMember;
            cell.m_AutoFillSource = m_AutoFillSource;
			return cell;
		}
        /// <summary>
        /// When the grid is saved, check to see if the value in this cell should be stored in the AF cache.
        /// </summary>
        public void Save()
        {
            // Only the four location sources feed the auto-fill location table; any other source,
            // including the unknown marker, saves nothing.
            switch (this.AutoFillSource)
            {
                case AutoFillQueryManager.AutoFillSourceType.LocationsAddress:
                    this.UpdateAutoFillLocationTable(AutoFillLocationType.Address);
                    break;
                case AutoFillQueryManager.AutoFillSourceType.LocationsContact:
                    this.UpdateAutoFillLocationTable(AutoFillLocationType.Contact);
                    break;
                case AutoFillQueryManager.AutoFillSourceType.LocationsFax: 
                    this.UpdateAutoFillLocationTable(AutoFillLocationType.Fax);
                    break;
                case AutoFillQueryManager.AutoFillSourceType.LocationsPhoneNumber1:
                    this.UpdateAutoFillLocationTable(AutoFillLocationType.Phone);
                    break;
            }            
        }
        /// <inheritdoc />
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// The editing control is shared by the grid, so the display member and data source are
			// pushed into it each time editing starts.
			ZenvatoAutoFillComboBox ctl = this.DataGridView.EditingControl as ZenvatoAutoFillComboBox;
			if (ctl != null)
			{
				// DisplayMember is set before the data source, so the control already knows which
				// column to show when the rows arrive.
				ctl.DisplayMember = this.DisplayMember;
				ctl.AutoFillDataSource = this.AutoFillDataSource;
			}
        }
        #endregion Overrides
        #endregion Public interface
        #region Private/Protected members
        #endregion Private/Protected members

        #region AF Location Support
        /// <summary>
        /// Find the specifed entry inside the specified AF table rows
        /// </summary>
        /// <param name="afTable">DataTable corresponding to AF db table</param>
        /// <param name="columnName">Column to search</param>
        /// <param name="afEntry">The string we are looking for</param>
        /// <returns>true if af entry is found, false otherwise</returns>
        private bool FindEntry(DataTable afTable, string columnName, string afEntry)
        {
            bool found = false;
            if (afTable != null)
            {
                foreach (DataRow row in afTable.Rows)
                {
                    // This cast throws when the column is missing or the cell holds DBNull, so
                    // columnName has to name a string column with no nulls.
                    String entry = (String)row[columnName];

                    // The match is exact and ordinal, so entries that differ only in case are
                    // treated as different.
                    if (entry == afEntry)
                    {
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// Update the AF location table for the specified location type.
        /// </summary>
        /// <param name="recordType">AutoFillLocationType of this entry</param>
        private void UpdateAutoFillLocationTable(AutoFillLocationType recordType)
        {
            // Values that are not strings, such as DBNull, are skipped and nothing is stored.
            if ((this.Value != null) && (this.Value is string))
            {
                String afEntry = (String)this.Value;
                // The value is trimmed so that text with only extra spaces is neither stored nor
                // counted as a new entry.
                afEntry = afEntry.Trim();

                // Blank entries are never stored.
                if (afEntry.Length > 0)
                {
                    // get the table we are checking (so we don't need to go back to DB)
                    DataTable afTable = this.AutoFillDataSource;
                    // The cached table is checked first so that values already known are not
                    // looked up again in the database.
                    string columnName = this.DisplayMember;
                    // see if the cache already contains the value
                    bool foundInTable = this.FindEntry(afTable, columnName, afEntry);
                    if (!foundInTable)
                    {
                        // this item wasn't in the cache, so see if the item is already in the DB
                        bool foundInDb = AutoFillLocation.DoesAutoFillLocationExist(Convert.ToUInt32(recordType), afEntry);

                        if (!foundInDb)
                        {
                            // insert it into the AF location table
                            AutoFillLocation afLoc = new AutoFillLocation();
                            afLoc.RecType = Convert.ToUInt32(recordType);
                            afLoc.LocationText = afEntry;
                            try
                            {
                                // Another save can insert the same text between the existence
                                // check and this call, so a duplicate counts as success.
                                afLoc.Save();
                            }
                            catch (DuplicateValueException)
                            {
                                // ignore this
                            }
                        }
                    }
                }
            }
        }
        #endregion AF Location Support

        /// <inheritdoc />
        protected override void OnEnter(int rowIndex, bool throughMouseClick)
        {
            base.OnEnter(rowIndex, throughMouseClick);
        }
        
        /// <inheritdoc />
        protected override void OnLeave(int rowIndex, bool throughMouseClick)
        {
            base.OnLeave(rowIndex, throughMouseClick);
        }
    }
}
