using System;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is the data holder for MiniSalesTaxAuthority.<br />
	/// </summary>
	public partial class MiniSalesTaxAuthorityDHO : ZenvatoDHO
	{
		#region Instance Data

		private string m_id = String.Empty;
		private string m_description = String.Empty;
		private System.Guid m_guid;
		private SalesTaxRateData m_rate;

		#endregion

		#region Properties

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
				// Empty counts as unassigned: the first read generates the Guid and keeps it, so
				// the value stays stable afterwards.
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
/// m_rate variable to set and get it.  The variable m_rate
/// is the backing store for the property, and can only be accessed from
/// within this class and derived classes.
/// </summary>
		public SalesTaxRateData Rate
		{
			get
			{
				// Rate is created on first read, so callers never receive null unless null was set
				// explicitly.
				if (m_rate == null)
				{
					m_rate = new SalesTaxRateData();
				}
				return m_rate;
			}
			set
			{
				m_rate = value;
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
            int intReturn = -1;
            // All five properties, including the inherited Revision, are in group 0; any other
            // name gives -1 and is handled by the base class.
            if (propertyName == "Guid" || propertyName == "ID" || propertyName == "Description" || propertyName == "Rate" || propertyName == "Revision")
                return 0;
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
			MiniSalesTaxAuthorityDHO newDHO = (MiniSalesTaxAuthorityDHO)base.Clone();
			// The rate object is cloned too so that the copy and the original never share one
			// SalesTaxRateData instance; a null rate stays null and is created on the copy's first
			// read.
			if (m_rate != null)
				newDHO.m_rate = (SalesTaxRateData)m_rate.Clone();
			return newDHO;
		}
		#endregion


		#endregion
	}
}
