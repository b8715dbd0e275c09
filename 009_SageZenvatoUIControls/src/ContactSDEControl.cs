/*
 * Provides a drop-down entry control for choosing one contact of a customer, with columns for
 * name, company, first address line and the bill-to flag. CreateDataSource builds and loads a
 * ContactList filtered by CustomerRecordNumber the first time a list is needed, and the DataSource
 * setter can bind a different ContactList. Both paths keep that list in m_currentList, which
 * CurrentRecordNumber and NumberOfEntries read. Typed text is never checked against the database,
 * and no edit screen opens.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework;
using Sage.Zenvato.Common.Filter;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.Zenvato.Common;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.UI.Controls.RalnefenGridView;

namespace Sage.Zenvato.UI.Controls
{
    [DesignTimeVisible(true)]
    public class ContactSDEControl : EntitySDE
    {
        #region Fields
        /// <summary>
        /// Customer whose contacts are listed; it is read only when CreateDataSource first builds
        /// the list.
        /// </summary>
        private int m_customerRecordNumber;
        private ContactList m_currentList;
        #endregion

        #region Constructors
        public ContactSDEControl()
            : base(new Contact())
        {
            this.DropBoxSize = new System.Drawing.Size(438, 190);
            this.MaxLength = 37;
            AddColumn("colID", "LastNameFirstName", false, 350);
            AddColumn("colCompanyName", "CompanyName", false, 250);
            AddColumn("colAddress1", "AddressLine1", false, 300);
            AddColumn("colBill-to", "BillToContactIndicator", false, 100);

            // These flags turn off editing and sorting, require the value to come from the list,
            // and skip reloading when focus leaves.
            this.EditEnabled = false;
            this.SortEnabled = false;
            this.ListSelectionRequired = true;
            this.ReloadOnLeave = false;
        }
        #endregion

        #region Public Properties
        public override IBasicList DataSource
        {
            get { return base.DataSource; }
            set
            {
                m_currentList = value as ContactList;
                // Detaching the old source and calling Clear before binding means the control
                // starts empty for the new list.
                base.DataSource = null;
                Clear();
                base.DataSource = m_currentList;
                // A bound list fetches keys for its count and is not reloaded on delete, insert or
                // update events, whereas the list built by CreateDataSource does reload on delete.
                m_currentList.RetrieveKeysForCount = true;
                m_currentList.ReloadKeysOnDeletedEvent = false;
                m_currentList.ReloadKeysOnInsertedEvent = false;
                m_currentList.ReloadKeysOnUpdatedEvent = false;
            }
        }

        /// <summary>
        /// Gets or sets the Record Number of the Customer to 
        /// filter on.
        /// </summary>
        public int CustomerRecordNumber
        {
            get { return m_customerRecordNumber; }
            set
            {
                // Only a real change clears the text, so assigning the same number keeps the
                // current entry.
                if (m_customerRecordNumber != value)
                {
                    m_customerRecordNumber = value;
                    this.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the selected contact's record number
        /// </summary>
        public int CurrentRecordNumber
        {
            get
            {
                // SelectedIndex is used directly as an index into m_currentList, so both must
                // share the same order; with no selection (-1) the result is 0.
                if (this.SelectedIndex >= 0)
                {
                    return this.m_currentList[this.SelectedIndex].RecordNumber;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the total number of entries.
        /// </summary>
        public int NumberOfEntries
        {
            get { return m_currentList.Count; }
        }
        #endregion

        #region Overriden Methods
        protected override void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            base.OnValueNeeded(e);
        }

        protected override void LaunchEditScreen(string ID, bool modal)
        {
            // Do nothing
        }

        /// <summary>
        /// Every entry counts as existing, and GetExistingID returns it unchanged as its ID, so
        /// typed text needs no database lookup.
        /// </summary>
        protected override bool ItemExistsInDatabase(string entry)
        {
            return true;
        }

        protected override string GetExistingID(string entry)
        {
            return entry;
        }

        protected override EntityList CreateDataSource()
        {
            // The list is built only once: later calls return the same list even if
            // CustomerRecordNumber has changed since.
            if (m_currentList == null)
            {
                m_currentList = new ContactList(true, false);

                // In the designer the list stays empty and unloaded.
                if (!Sage.DALRONO.RALNONO.Framework.UI.BaseUserControl.IsDesignMode)
                {
                    // Example: with CustomerRecordNumber 42, only contacts whose
                    // CustomerRecordNumber equals 42 are loaded, and IsBillTo sorts descending so
                    // bill-to contacts come first.
                    PropertyFilter _PropertyFilter = new PropertyFilter(PropertyEnums.ContactProperty.CustomerRecordNumber, PropertyFilter.ComparisonOperator.EqualTo, CustomerRecordNumber);
                    PropertySortOrder _PropertySortOrder = new PropertySortOrder(PropertyEnums.ContactProperty.IsBillTo, PropertySortDirection.Descending);
                    _PropertyFilter.SortOrders.Add(_PropertySortOrder);

                    // The same filter object is stored on the list and passed to Load.
                    m_currentList.Filter = _PropertyFilter;
                    m_currentList.Load(_PropertyFilter);
                    m_currentList.RetrieveKeysForCount = true;
                    m_currentList.ReloadKeysOnDeletedEvent = true;

                }
            }

            return m_currentList;
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Contact.EnumFromPropertyName(propertyName);
        }
        #endregion
    }
}
