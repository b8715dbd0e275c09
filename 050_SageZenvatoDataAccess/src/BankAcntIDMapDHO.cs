namespace Sage.Zenvato.DataAccess
{
    using System;
	using System.Diagnostics;
	using Sage.DALRONO.RALNONO.Framework;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.Zenvato.DataTypes;

#region BankAcntIDMapDHO class.

	/// <summary>
	/// Data holder for entity: BankAcntIDMap.
	/// </summary>
	/// <remarks>
	/// This class is provided as a convenient way to transfer data between business objects
	/// and data objects.  The interface through this class and its corresponding Data Logic Object
	/// (DLO) should be uniform across all entities in the system.  It is expected that a column
	/// in an underlining MDF table would use a DHO property, and a business object (BO) may contain
	/// a DHO as its data member but add additional members that are convenient for external use.
	/// A similar DHO should be created for each entity in the system that must be saved and
	/// retrieved from database.
	/// </remarks>
	[Serializable()]
	public class BankAcntIDMapDHO : ZenvatoDHO
	{
		#region Class Data Members

		private int m_RecordNumber;
		private System.Guid m_BKAcctID;
		private System.Guid m_S50AcctID;

		#endregion

		#region Constructors / Destructors / Finalizers / Cleanup

		/// <summary>
		/// This function creates a new instance of the BankAcntIDMapDHO class.
		/// </summary>
		public BankAcntIDMapDHO() : base()
		{
		}

		#endregion

		#region Public Methods that Override Base Class Methods

		/// <summary>
		/// This function returns the Key object for the DHO.
		/// </summary>
		/// <remarks>
		/// We combine the various columns that are involved in the table's primary key into one
		/// object that encapsulates that information.  When you change the columns in the primary
		/// key, you must also change the code below to be sure we refer to the columns in the key.
		/// </remarks>
		public override KeyInfoBase Key
		{
			get
			{
				// Only RecordNumber identifies the row; the two Guid fields are not part of the
				// key.
				return new KeyInfo<int>(RecordNumber);
			}
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Public access to the record number of this DHO.
		/// </summary>
		 public int RecordNumber
		{
			[DebuggerStepThrough()]
			get { return m_RecordNumber; }
			[DebuggerStepThrough()]
			set { m_RecordNumber = value; }
		}

		/// <summary>
		/// Public access to the structure data member <b><see cref ="System.Guid"/></b> of this DHO.
		/// </summary>
		 public System.Guid BKAcctID
		{
			get
			{
				// An unset (empty) id is replaced with a new random Guid on first read, so the
				// getter never returns Guid.Empty and reading it changes the DHO.
				if (m_BKAcctID == System.Guid.Empty)
				{
					m_BKAcctID = System.Guid.NewGuid();
				}
				return m_BKAcctID;
			}
			[DebuggerStepThrough()]
			set { m_BKAcctID = value; }
		}

		/// <summary>
		/// Public access to the structure data member <b><see cref ="System.Guid"/></b> of this DHO.
		/// </summary>
		 public System.Guid S50AcctID
		{
			get
			{
				// Like BKAcctID, an empty value gets a fresh random Guid on first read, so a
				// mapping never exposes Guid.Empty.
				if (m_S50AcctID == System.Guid.Empty)
				{
					m_S50AcctID = System.Guid.NewGuid();
				}
				return m_S50AcctID;
			}
			[DebuggerStepThrough()]
			set { m_S50AcctID = value; }
		}

/// <summary>
		/// Returns the group number for the given property name.
		/// Used as part of the lazy loading mechanism.
		/// </summary>
		/// <param name="propertyName">The property name as a string.</param>
		/// <returns>The group the property belongs to, or -1 if not known by this DHO.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// All three properties are in group 0; unknown names give -1.
			int group = -1;
			switch (propertyName)
			{
				case "RecordNumber":
				case "BKAcctID":
				case "S50AcctID":
					group = 0;
					break;
				default:
					group = -1;
					break;
			}
			return group;
		}

		/// <summary>
		/// Returns true if the given property has data loaded in it. 
		/// This method is a shortened form for (DHO.GetGroupNumber(name) == 0 || DHO.HasGroupBeenLoaded(number)).
		/// </summary>
		/// <remarks>
		/// This method is used as part of a lazy-loading scheme.  The RetrieveWithDHO
		/// function of entity DLO's created by the code generator will use
		/// this method to test if a property has been set.
		/// </remarks>
		/// <param name="propertyName">The property name string as defined by the system.</param>
		/// <returns>True if the property has valid data and false if it doesn't.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			if (groupNumber >= 0)
			{
				return HasGroupBeenLoaded(groupNumber);
			}
			return base.IsPropertyLoaded(propertyName);
		}

		/// <summary>
		/// Returns a copy of this object (as an Object type) that has the same data members with
		/// the same field values.  Any class that contains DHOs should use this in its
		/// 'Clone' implementations.
		/// </summary>
		/// <returns>Cloned object of this type.</returns>
		public override object Clone()
		{
			// No extra work after base.Clone because every field is either an int or a Guid value
			// type.
			BankAcntIDMapDHO dho = (BankAcntIDMapDHO)base.Clone();
			return dho;
		}
		#endregion
    }

#endregion
}
