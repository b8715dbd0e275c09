using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This class represents a Mini Job.
    /// </summary>
	[Serializable]
	public class MiniJobDHO : ZenvatoDHO
	{
        /// <summary>
        /// Default constructor.
        /// </summary>
		public MiniJobDHO()
		{ }

        #region Key Properties

        /// <summary>
        /// Overridden to return the key value for the object
        /// </summary>
        public override KeyInfoBase Key
        {
            // A new key is built on each call; reading it on a fresh job assigns its GUID.
            get { return new KeyInfo<Guid>(Guid); }
        }

        /// <summary>
        /// Get/set ID of the customer
        /// </summary>
        public string CustomerId
        {
            [DebuggerStepThrough]
            get { return m_customerId; }
            [DebuggerStepThrough]
            set { m_customerId = value; }
        }

        /// <summary>
        /// Get/set the record number of the listed customer
        /// </summary>
        public int CustomerRecordNumber
        {
            [DebuggerStepThrough]
            get { return m_customerRecordNumber; }
            [DebuggerStepThrough]
            set { m_customerRecordNumber = value; }
        }

        /// <summary>
        /// Get/set Description of the job.
        /// </summary>
        public string Description
        {
            [DebuggerStepThrough]
            get { return m_description; }
            [DebuggerStepThrough]
            set { m_description = value; }
        }

        /// <summary>
        /// Get/set the GUID of the job.
        /// </summary>
        public Guid Guid
        {
            get
            {
                // The GUID is created on first read and kept, so Guid and Key never return
                // Guid.Empty.
                if (m_guid == Guid.Empty)
                {
                    m_guid = Guid.NewGuid();
                }
                return m_guid;
            }
            [DebuggerStepThrough]
            set { m_guid = value; }
        }

        #endregion

        #region Other Properties

        /// <summary>
        /// Get/set the billing method of the job.
        /// </summary>
        public int BillingMethod
        {
            [DebuggerStepThrough]
            get { return m_billingMethod; }
            [DebuggerStepThrough]
            set { m_billingMethod = value; }
        }

        /// <summary>
        /// Get/set if the job has phases.
        /// </summary>
        public bool HasPhases
        {
            [DebuggerStepThrough]
            get { return m_hasPhases; }
            [DebuggerStepThrough]
            set { m_hasPhases = value; }
        }

        /// <summary>
        /// Get/set the ID of the DHO.
        /// </summary>
        public string ID
        {
            [DebuggerStepThrough]
            get { return m_id; }
            [DebuggerStepThrough]
            set { m_id = value; }
        }

        /// <summary>
        /// Get/set if the job is inactive.
        /// </summary>
        public bool Inactive
        {
            [DebuggerStepThrough]
            get { return m_isInactive; }
            [DebuggerStepThrough]
            set { m_isInactive = value; }
        }

        /// <summary>
        /// Get/set record number of the job.
        /// </summary>
        public int RecordNumber
        {
            [DebuggerStepThrough]
            set { m_recordNumber = value; }
            [DebuggerStepThrough]
            get { return m_recordNumber; }
        }

        /// <summary>
        /// Get/Set the Start and End Date the Job is active.
        /// </summary>
        public NullableFromToDateData ActiveDates
        {
            get
            {
                // Created on first read, so callers never get null from this getter, though the
                // setter can still store null.
                if (m_activeDates == null)
                {
                    m_activeDates = new NullableFromToDateData();
                }
                return m_activeDates;
            }
            [DebuggerStepThrough]
            set { m_activeDates = value; }
        }
        #endregion

        #region Group Aware Methods

        /// <summary>
        /// Gets the group associated with the given property name.
        /// </summary>
        /// <param name="propertyName">
        /// The property value.
        /// </param>
        /// <returns>
        /// Returns the group associated with the given property name or -1 on error.
        /// </returns>
		public override int GetGroupNumber(string propertyName)
		{
            // Every job property is in group 0 and loads together; names must match the data
            // layer's property names exactly.
            switch (propertyName)
            {
                case "ActiveDates":
                case "CustomerId":
                case "CustomerRecordNumber":
                case "Description":
                case "Guid":
                case "BillingMethod":
                case "HasPhases":
                case "ID":
                case "Inactive":
                case "RecordNumber":
                case "Revision":
                    return 0;

                default: break;
            }
            // An unknown name gives -1, so IsPropertyLoaded falls back to the base class.
            return -1;
		}

        /// <summary>
        /// Returns flag indicating whether the given property has been loaded.
        /// </summary>
        /// <param name="propertyName">
        /// The property value.
        /// </param>
        /// <returns>
        /// True if the property has been loaded.
        /// </returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupIndex = GetGroupNumber(propertyName);
			if (groupIndex >= 0)
			{
				return HasGroupBeenLoaded(groupIndex);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		}
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Create a copy of the current instance.
        /// </summary>
        /// <returns>A copy of this instance</returns>
		public override object Clone()
		{
			MiniJobDHO clone = (MiniJobDHO)base.Clone();
            // ActiveDates is a reference object, so it is cloned separately; otherwise the copy
            // would share and change the same dates.
            if (m_activeDates != null)
            {
                // The field is read rather than the property so a null stays null instead of being
                // created during the copy.
                clone.m_activeDates = (NullableFromToDateData)m_activeDates.Clone();
            }

            return clone;
		}

        #endregion

        #region Member Variables
        
        /// <summary>
        /// Customer ID.
        /// </summary>
        private string m_customerId = string.Empty;

        /// <summary>
        /// Record number of the customer.
        /// </summary>
        private int m_customerRecordNumber;

        /// <summary>
        /// Description.
        /// </summary>
        private string m_description = string.Empty;

        /// <summary>
        /// Guid value.
        /// </summary>
        private Guid m_guid;

        /// <summary>
        /// Number referencing instance of this object in database.
        /// </summary>
        private int m_recordNumber;

        /// <summary>
        /// Start and end dates of when the job is active.
        /// </summary>
        private NullableFromToDateData m_activeDates;

        /// <summary>
        /// Billing method for the job.
        /// </summary>
        private int m_billingMethod;

        /// <summary>
        /// ID of the job.
        /// </summary>
        private string m_id = string.Empty;

        /// <summary>
        /// Job is inactive.
        /// </summary>
        private bool m_isInactive;

        /// <summary>
        /// Job has phases.
        /// </summary>
        private bool m_hasPhases;

        #endregion
    }
}
