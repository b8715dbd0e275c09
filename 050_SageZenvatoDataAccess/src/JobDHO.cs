using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// A job.
	/// </summary>
	
	[Serializable()]
	public class JobDHO : MaintenanceDHO
	{
		#region delegates
		#endregion
		
		#region inner classes
		#endregion
		
		#region events
		#endregion
		
		#region constructor
		public JobDHO()
		{
		}
		#endregion
		
		#region Public read-only properties
		/// <summary>
		/// True only once the estimates list exists, which happens on the first read of Estimates
		/// or when Clone copies a loaded list; checking this never creates the list, while reading
		/// Estimates does.
		/// </summary>
		public bool HasEstimatesBeenLoaded
		{
			get
			{
				return m_estimates != null;
			}
		}

		/// <summary>
		/// The list is created on first read and cached in m_estimates, so the data source is
		/// chosen from BillingMethod at that moment; changing BillingMethod after the first read
		/// leaves the cached list and its source in place.
		/// </summary>
		public EntityDHOList Estimates
		{
			get
			{
				if (m_estimates == null)
				{
					// BillingMethod 3 selects JobEstWithAcceptedProposalsDHODataSource; any other
					// value, including the default 0, falls to JobEstDHODataSource.
					if (m_billingMethod == 3)
					{
						m_estimates = new EntityDHOList(new JobEstWithAcceptedProposalsDHODataSource(this));
					}
					else
					{
						m_estimates = new EntityDHOList(new JobEstDHODataSource(this));
					}
				}
				return m_estimates;
			}
		}

		public override KeyInfoBase Key
		{
			get
			{
				// Goes through the Guid getter, so reading Key on a job that has no Guid yet
				// assigns one; each read returns a new KeyInfo wrapping the same value.
				return new KeyInfo<System.Guid>(Guid);
			}
		}
		#endregion
		
		#region Public properties
		public int BillingMethod
		{
			[DebuggerStepThrough]
			get { return m_billingMethod; }
			[DebuggerStepThrough]
			set { m_billingMethod = value; }
		}

		public bool ChangeOrdersApplied
		{
			[DebuggerStepThrough]
			get { return m_changeOrdersApplied; }
			[DebuggerStepThrough]
			set { m_changeOrdersApplied = value; }
		}

		public int CustomerRecordNumber
		{
			[DebuggerStepThrough]
			get { return m_customerRecordNumber; }
			[DebuggerStepThrough]
			set { m_customerRecordNumber = value; }
		}

		public string[] CustomFields
		{
			get
			{
				// On first read this fills in five empty strings; assigning null makes the next
				// read build a fresh five-slot array, while an assigned array of any other length
				// is kept as given.
				if (m_customFields == null)
				{
					m_customFields = new string[5];
					for (int i = 0; i < 5; i++)
					{
						m_customFields[i] = string.Empty;
					}
				}
				return m_customFields;
			}
			[DebuggerStepThrough]
			set { m_customFields = value; }
		}

		public string Description
		{
			[DebuggerStepThrough]
			get { return m_description; }
			[DebuggerStepThrough]
			set { m_description = value; }
		}

		public override System.Guid Guid
		{
			get
			{
				// Guid.Empty is treated as unassigned, so this getter never returns Empty; setting
				// Empty makes the next read generate a new random value.
				if (m_guid == System.Guid.Empty)
				{
					m_guid = System.Guid.NewGuid();
				}
				return m_guid;
			}
			[DebuggerStepThrough]
			set { m_guid = value; }
		}

		public bool HasPhases
		{
			[DebuggerStepThrough]
			get { return m_hasPhases; }
			[DebuggerStepThrough]
			set { m_hasPhases = value; }
		}

		public override string ID
		{
			[DebuggerStepThrough]
			get { return m_id; }
			[DebuggerStepThrough]
			set { m_id = value; }
		}

		public bool IsInactive
		{
			[DebuggerStepThrough]
			get { return m_isInactive; }
			[DebuggerStepThrough]
			set { m_isInactive = value; }
		}

		public decimal LaborBurdenPercent
		{
			[DebuggerStepThrough]
			get { return m_laborBurdenPercent; }
			[DebuggerStepThrough]
			set { m_laborBurdenPercent = value; }
		}

		public string Note
		{
			[DebuggerStepThrough]
			get { return m_note; }
			[DebuggerStepThrough]
			set { m_note = value; }
		}

		public decimal OriginalExpense
		{
			[DebuggerStepThrough]
			get { return m_originalExpense; }
			[DebuggerStepThrough]
			set { m_originalExpense = value; }
		}

		public decimal OriginalRevenue
		{
			[DebuggerStepThrough]
			get { return m_originalRevenue; }
			[DebuggerStepThrough]
			set { m_originalRevenue = value; }
		}

		public decimal PercentComplete
		{
			[DebuggerStepThrough]
			get { return m_percentComplete; }
			[DebuggerStepThrough]
			set { m_percentComplete = value; }
		}

		public string PONumber
		{
			[DebuggerStepThrough]
			get { return m_PONumber; }
			[DebuggerStepThrough]
			set { m_PONumber = value; }
		}

		public System.DateTime? ProjectedEndDate
		{
			[DebuggerStepThrough]
			get { return m_projectedEndDate; }
			[DebuggerStepThrough]
			set { m_projectedEndDate = value; }
		}

		public int RecordNumber
		{
			[DebuggerStepThrough]
			get { return m_recordNumber; }
			[DebuggerStepThrough]
			set { m_recordNumber = value; }
		}

		public decimal RetainagePercent
		{
			[DebuggerStepThrough]
			get { return m_retainagePercent; }
			[DebuggerStepThrough]
			set { m_retainagePercent = value; }
		}

		public System.Guid StatusGuid
		{
			[DebuggerStepThrough]
			get { return m_statusGuid; }
			[DebuggerStepThrough]
			set { m_statusGuid = value; }
		}

		public string Supervisor
		{
			[DebuggerStepThrough]
			get { return m_supervisor; }
			[DebuggerStepThrough]
			set { m_supervisor = value; }
		}

		public string Type
		{
			[DebuggerStepThrough]
			get { return m_type; }
			[DebuggerStepThrough]
			set { m_type = value; }
		}

		public NullableFromToDateData ActiveDates
		{
			get
			{
				// Created on demand so callers always get an object; assigning null only defers
				// creation of a new empty one to the next read.
				if (m_activeDates == null)
				{
					m_activeDates = new NullableFromToDateData();
				}
				return m_activeDates;
			}
			[DebuggerStepThrough]
			set { m_activeDates = value; }
		}

		public NameAndAddressData Address
		{
			get
			{
				// Same on-demand rule as ActiveDates: a null backing field yields a new default
				// NameAndAddressData on next read.
				if (m_address == null)
				{
					m_address = new NameAndAddressData();
				}
				return m_address;
			}
			[DebuggerStepThrough]
			set { m_address = value; }
		}
		#endregion

        #region UI properties
		#endregion
		
		#region Protected read-only properties
		#endregion
		
		#region Protected properties
		#endregion
		
		#region Protected methods
		#endregion
		
		#region Public methods
		public override object Clone()
		{
			// The cast requires base.Clone to return a JobDHO instance; the steps below give the
			// copy its own instances of the on-demand members.
			JobDHO copy = (JobDHO)base.Clone();
			// Members never created stay null in the copy, so the copy builds its own defaults on
			// first access just as the original would.
			if (m_activeDates != null)
			{
				copy.m_activeDates = (NullableFromToDateData)m_activeDates.Clone();
			}
			if (m_customFields != null)
			{
				copy.m_customFields = (string[])m_customFields.Clone();
			}
			if (m_address != null)
			{
				copy.m_address = (NameAndAddressData)m_address.Clone();
			}
			// An unloaded estimates list is left null, so the copy loads it lazily; a loaded one
			// gets a fresh list whose data source follows the same billing-method rule as the
			// Estimates getter.
			if (m_estimates != null)
			{
				if (m_billingMethod == 3)
				{
					copy.m_estimates = new EntityDHOList(new JobEstWithAcceptedProposalsDHODataSource(this));
				}
				else
				{
					copy.m_estimates = new EntityDHOList(new JobEstDHODataSource(this));
				}
				// The new list starts empty and CopyFrom fills it from the original list's
				// entries.
				copy.m_estimates.CopyFrom(m_estimates);
			}
			return copy;
		}

		public override int GetGroupNumber(string propertyName)
        {
            // The string switch is case-sensitive: "Note" returns 0, while "note" or any unlisted
            // name returns -1.
            switch (propertyName)
            {
                case "BillingMethod":
                case "ChangeOrdersApplied":
                case "CustomerRecordNumber":
                case "CustomFields":
                case "Description":
                case "Estimates":
                case "Guid":
                case "HasPhases":
                case "ID":
                case "IsInactive":
                case "LaborBurdenPercent":
                case "Note":
                case "OriginalExpense":
                case "OriginalRevenue":
                case "PercentComplete":
                case "PONumber":
                case "ProjectedEndDate":
                case "RecordNumber":
                case "RetainagePercent":
                case "Revision":
                case "StatusGuid":
                case "Supervisor":
                case "Type":
                case "ActiveDates":
                case "Address":
                    // Every property listed here belongs to group 0, so one group load covers them
                    // all.
                    return 0;
            }
            return -1;
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            // A name that belongs to a group is answered by that group's load state, for example
            // "Description" checks HasGroupBeenLoaded(0); a name that returns -1 is passed to the
            // base class instead.
            if (GetGroupNumber(propertyName) >= 0)
            {
                return HasGroupBeenLoaded(GetGroupNumber(propertyName));
            }
            return base.IsPropertyLoaded(propertyName);
        }
		#endregion
		
		#region Public instance methods
		#endregion
		
		#region Protected instance methods
		#endregion
		
		#region Private static methods
		#endregion

		#region Private read-only properties
		/// <summary>
		/// Value-type fields start at their defaults (zero, false, Guid.Empty, null date) until
		/// set.
		/// </summary>
		private System.Guid m_statusGuid;
		private decimal m_laborBurdenPercent;
		private decimal m_retainagePercent;
		private System.DateTime? m_projectedEndDate;
		private bool m_changeOrdersApplied;
		private int m_customerRecordNumber;
		private decimal m_percentComplete;
		#endregion

		#region Private properties
		/// <summary>
		/// Null until first read of Estimates; HasEstimatesBeenLoaded reports on this field
		/// directly.
		/// </summary>
		private EntityDHOList m_estimates;
		private NullableFromToDateData m_activeDates;
		private string[] m_customFields;
		private NameAndAddressData m_address;
		/// <summary>
		/// String fields start as empty strings, so their getters return an empty string rather
		/// than null on a new job unless null is assigned later.
		/// </summary>
		private string m_description = string.Empty;
		private int m_recordNumber;
		private decimal m_originalExpense;
		private decimal m_originalRevenue;
		/// <summary>
		/// Left at Guid.Empty so that the first read of Guid generates a value.
		/// </summary>
		private System.Guid m_guid ;
		private bool m_hasPhases;
		private string m_id = string.Empty;
		private bool m_isInactive;
		private string m_note = string.Empty;
		private string m_PONumber = string.Empty;
		private string m_supervisor = string.Empty;
		private string m_type = string.Empty;
		/// <summary>
		/// Default 0 sends the estimates list to JobEstDHODataSource unless the field is set to 3
		/// before Estimates is first read.
		/// </summary>
		private int m_billingMethod;
		#endregion
		
		#region Private instance methods
		#endregion		
	}	
}
