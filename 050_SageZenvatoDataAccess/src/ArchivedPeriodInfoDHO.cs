namespace Sage.Zenvato.DataAccess
{
    using System;
	using System.Diagnostics;
	using Sage.DALRONO.RALNONO.Framework;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.Zenvato.DataTypes;

#region ArchivedPeriodInfoDHO class.

	/// <summary>
	/// Data holder for entity: ArchivedPeriodInfo.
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
	public class ArchivedPeriodInfoDHO : ZenvatoDHO
	{
		#region Class Data Members

		private int m_archivedPeriod;
		private FromToDateData m_dateRange;
		private bool m_hasPurgedTrx;

		#endregion

		#region Constructors / Destructors / Finalizers / Cleanup

		/// <summary>
		/// This function creates a new instance of the ArchivedPeriodInfoDHO class.
		/// </summary>
		public ArchivedPeriodInfoDHO() : base()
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
				// The key is just the period number, so two DHOs with the same period map to the
				// same row.
				return new KeyInfo<int>(ArchivedPeriod);
			}
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Public access to the archived period number of this DHO.
		/// </summary>
		 public int ArchivedPeriod
		{
			[DebuggerStepThrough()]
			get { return m_archivedPeriod; }
			[DebuggerStepThrough()]
			set { m_archivedPeriod = value; }
		}

		/// <summary>
		/// Public access to the flag telling whether transactions of the period were purged.
		/// </summary>
		 public bool HasPurgedTrx
		{
			[DebuggerStepThrough()]
			get { return m_hasPurgedTrx; }
			[DebuggerStepThrough()]
			set { m_hasPurgedTrx = value; }
		}

		/// <summary>
		/// Public access to the structure data member <b><see cref ="FromToDateData"/></b> of this DHO.
		/// </summary>
		public FromToDateData DateRange
		{
			get
			{
				// Created on first read, so DateRange never returns null and readers can set From
				// and To directly.
				if (m_dateRange == null)
				{
					m_dateRange = new FromToDateData(); 
				}
				return m_dateRange;
			}
			[DebuggerStepThrough()]
			set
			{ 
				m_dateRange = value;
			}
		} 

/// <summary>
		/// Returns the group number for the given property name.
		/// Used as part of the lazy loading mechanism.
		/// </summary>
		/// <param name="propertyName">The property name as a string.</param>
		/// <returns>The group the property belongs to, or -1 if not known by this DHO.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// All three properties are in group 0; any other name gives -1.
			int group = -1;
			switch (propertyName)
			{
				case "ArchivedPeriod":
				case "DateRange":
				case "HasPurgedTrx":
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
			// Only names known to this DHO use the group-load state; others are left to the base
			// class.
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
			ArchivedPeriodInfoDHO dho = (ArchivedPeriodInfoDHO)base.Clone();
			// The date range is cloned separately so the copy and the original do not share one
			// mutable range; a null range stays null and is created on first read.
			if (m_dateRange != null)
			{
				dho.m_dateRange = (FromToDateData)m_dateRange.Clone();
			}
			return dho;
		}
		#endregion
    }

#endregion
}
