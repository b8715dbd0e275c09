/*
 * Holds one earning summary row in memory: record number, GUID key, employee record number,
 * quarter and weeks worked, plus two child lists that are built on first access. Key wraps the
 * GUID, and the GUID getter creates a new one when none is set, so reading Key on a new object
 * fixes its identity. Every named property reports group 0, so IsPropertyLoaded for any of them
 * reduces to whether group 0 has been loaded. Clone gives the copy its own child lists, bound to
 * the copy, for each list the original has already created.
 */
using System;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess
{
		[Serializable]
		public class EarningSummaryDHO : ZenvatoDHO
		{
			#region Fields

			private int m_recordNumber;
			private Guid m_earningSummaryGUID;
			private int m_employeeRecordNumber;
			private int m_quarter;
			private int m_weeksWorked;
			private EntityDHOList m_earnSummPRFld;
			private EntityDHOList m_earnSummWage;

			#endregion Fields

			#region Constructors

			public EarningSummaryDHO()
			{
			}

			#endregion Constructors

			public override KeyInfoBase Key
			{
				get
				{
					// Reads through the EarningSummaryGUID getter, so taking the key of a new
					// object also assigns its GUID.
					return new KeyInfo<Guid>(this.EarningSummaryGUID);
				}
			}

			#region Properties

			public int RecordNumber
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return this.m_recordNumber; }
				[System.Diagnostics.DebuggerStepThrough]
				set { this.m_recordNumber = value; }
			}

			public Guid EarningSummaryGUID
			{
				get
				{
					// Guid.Empty means "not assigned yet": the first read generates a GUID and
					// stores it, so later reads return the same value. Setting Guid.Empty makes
					// the next read generate a new one.
					if (this.m_earningSummaryGUID == Guid.Empty)
					{
						this.m_earningSummaryGUID = Guid.NewGuid();
					}
					return this.m_earningSummaryGUID;
				}
				[System.Diagnostics.DebuggerStepThrough]
				set { this.m_earningSummaryGUID = value; }
			}

			public int EmployeeRecordNumber
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return this.m_employeeRecordNumber; }
				[System.Diagnostics.DebuggerStepThrough]
				set { this.m_employeeRecordNumber = value; }
			}

			public int Quarter
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return this.m_quarter; }
				[System.Diagnostics.DebuggerStepThrough]
				set { this.m_quarter = value; }
			}

			public int WeeksWorked
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return this.m_weeksWorked; }
				[System.Diagnostics.DebuggerStepThrough]
				set { this.m_weeksWorked = value; }
			}

			public bool HasEarnSummPRFldListBeenLoaded
			{
				get
				{
					// True once EarnSummPRFldList has been read even once, because that getter
					// creates the list; it does not show whether any rows were fetched.
					return (m_earnSummPRFld != null);
				}
			}

			public EntityDHOList EarnSummPRFldList
			{
				get
				{
					if (m_earnSummPRFld == null)
					{
						// The data source gets this object as its parent, so the list is tied to
						// this summary.
						m_earnSummPRFld = new EntityDHOList(new Zenvato.DataAccess.Collections.EarnSummPRFldDHODataSource(this));
					}
					return m_earnSummPRFld;
				}
			}

			public bool HasEarnSummWageListBeenLoaded
			{
				get
				{
					return (m_earnSummWage != null);
				}
			}

			public EntityDHOList EarnSummWageList
			{
				get
				{
					if (m_earnSummWage == null)
					{
						m_earnSummWage = new EntityDHOList(new Zenvato.DataAccess.Collections.EarnSummWageDHODataSource(this));
					}
					return m_earnSummWage;
				}
			}

		#endregion Properties

		#region Public Methods

		/// <summary>
		/// Both child lists and "Revision" share group 0 with the scalar columns. Unknown names
		/// return -1, which IsPropertyLoaded hands to the base class.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "EarningSummaryGUID":
				case "RecordNumber":
				case "Revision":
				case "EmployeeRecordNumber":
				case "Quarter":
				case "WeeksWorked":
				case "EarnSummPRFldList":
				case "EarnSummWageList":
					return 0;
				default: return -1;
			}
		}

			public override bool IsPropertyLoaded(string propertyName)
			{
				int group = GetGroupNumber(propertyName);
				if (group >= 0)
				{
					return HasGroupBeenLoaded(group);
				}
				else
				{
					return base.IsPropertyLoaded(propertyName);
				}
			}

			#endregion Public Methods

			#region Clone Implementation

			public override object Clone()
			{
				EarningSummaryDHO copy = (EarningSummaryDHO)base.Clone();

				if (this.m_earnSummPRFld != null)
				{
					// Replaces whatever base.Clone left in the field with a new list whose data
					// source points at the copy, then fills it from the original. A list the
					// original never created stays null on the copy and is built lazily there.
					var earnSummPRFldDataSource = new Zenvato.DataAccess.Collections.EarnSummPRFldDHODataSource(copy, false);
					copy.m_earnSummPRFld = new EntityDHOList(earnSummPRFldDataSource);
					copy.m_earnSummPRFld.CopyFrom(this.m_earnSummPRFld);
				}

				if (this.m_earnSummWage != null)
				{
					var earnSummWageDataSource = new Zenvato.DataAccess.Collections.EarnSummWageDHODataSource(copy, false);
					copy.m_earnSummWage = new EntityDHOList(earnSummWageDataSource);
					copy.m_earnSummWage.CopyFrom(this.m_earnSummWage);
				}

				return copy;
			}

			#endregion Clone Implementation
		}
}
