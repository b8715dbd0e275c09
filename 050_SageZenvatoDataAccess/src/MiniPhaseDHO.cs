using System;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is the data holder for MiniPhase.<br />
	/// </summary>
	public partial class MiniPhaseDHO : ZenvatoDHO
	{
		#region Instance Data

		/// <summary>
		/// Strings start as empty rather than null so callers and parameters see an empty value
		/// before any load.
		/// </summary>
		private string m_description = String.Empty;
		private System.Guid m_guid;
		private bool m_hasCostCodes;
		private string m_id = String.Empty;
		private bool m_isInactive;
		private int m_recordNumber;

		#endregion

		#region Properties

/// <summary>
/// This property is intended to provide the public means of accessing the
/// m_description variable to set and get it.  The variable m_description
/// is the backing store for the property, and can only be accessed from
/// within this class and derived classes.
/// </summary>
		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}

/// <summary>
/// This property is intended to provide the public means of accessing the
/// m_guid variable to set and get it.  The variable m_guid
/// is the backing store for the property, and can only be accessed from
/// within this class and derived classes.
/// </summary>
		public System.Guid Guid
		{
			get
			{
				// An empty Guid is treated as unassigned: the first read generates and stores a
				// new value, so two reads of a fresh record return the same Guid and it is never
				// reported as empty.
				if (m_guid == System.Guid.Empty)
				{
					m_guid = System.Guid.NewGuid();
				}
				return m_guid;
			}
			set
			{
				m_guid = value;
			}
		}

/// <summary>
/// This property is intended to provide the public means of accessing the
/// m_hasCostCodes variable to set and get it.  The variable m_hasCostCodes
/// is the backing store for the property, and can only be accessed from
/// within this class and derived classes.
/// </summary>
		public bool HasCostCodes
		{
			get
			{
				return m_hasCostCodes;
			}
			set
			{
				m_hasCostCodes = value;
			}
		}

/// <summary>
/// This property is intended to provide the public means of accessing the
/// m_id variable to set and get it.  The variable m_id
/// is the backing store for the property, and can only be accessed from
/// within this class and derived classes.
/// </summary>
		public string ID
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}

/// <summary>
/// This property is intended to provide the public means of accessing the
/// m_isInactive variable to set and get it.  The variable m_isInactive
/// is the backing store for the property, and can only be accessed from
/// within this class and derived classes.
/// </summary>
		public bool Inactive
		{
			get
			{
				return m_isInactive;
			}
			set
			{
				m_isInactive = value;
			}
		}

/// <summary>
/// This property is intended to provide the public means of accessing the
/// m_recordNumber variable to set and get it.  The variable m_recordNumber
/// is the backing store for the property, and can only be accessed from
/// within this class and derived classes.
/// </summary>
		public int RecordNumber
		{
			get
			{
				return m_recordNumber;
			}
			set
			{
				m_recordNumber = value;
			}
		}

		#endregion

		#region Collaboration Logic
		/// <summary>
        /// Gets the Group Number for a particular property (This is specifically for dynamic (sparse) loading of entities)
        /// GroupNumbers are hard-coded via metadata in order to know how many properties from the database can be loaded at one time
        /// i.e. Property1 might be GroupNumber 0, Property2 and Property3 might be GroupNumber 1 and so on...
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>Returns the groupNumber of a particular propert based on the propertyName, Returns -1 if no such property is found</returns>
        public override int GetGroupNumber(string propertyName)
        {
            // Anything outside the names listed below returns -1, which sends IsPropertyLoaded to
            // the base class.
            int intReturn = -1;
			switch (propertyName)
			{
				// Every property, including the inherited Revision, sits in group 0, so one load
				// fills the whole record.
				case "Description":
				case "Guid":
				case "HasCostCodes":
				case "ID":
				case "Inactive":
				case "RecordNumber":
				case "Revision":
					intReturn = 0;
					break;
			}
            return intReturn;
        }

        /// <summary>
        /// This method checks to see if the property has been loaded or not
        /// PropertyName's groupNumber is identified, and HasGroupBeenLoaded(groupNumber) is called
        /// This is used during dynamic (sparse) loading to check and see if we can load certain info from the database table
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>Returns TRUE if the property has been loaded, FALSE otherwise</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            // Only group 0 is known here; a negative group means the property is not one of ours
            // and the base class decides.
            if (groupNumber >= 0)
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            return base.IsPropertyLoaded(propertyName);
        }
		#endregion

		#region Methods
		#region Overrides
		/// <override/>
		public override object Clone()
		{
			// Every field is a string, Guid, bool or int, so the base clone copies all state and
			// nothing more is needed.
			MiniPhaseDHO newDHO = (MiniPhaseDHO)base.Clone();
			return newDHO;
		}
		#endregion


		#endregion
	}
}
