using System;
using System.Security.Permissions;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;



namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Represents a client-side data object that encapsulates information from
	/// the server.
	/// </summary>
	[Serializable]
	public class ChangeOrderDetailDHO : ZenvatoDHO
	{
		#region Class Members

		int m_changeOrderRecordNumber;
		decimal m_changeToEstExpenses;
		decimal m_changeToEstRevenues;
		decimal m_changeToUnits;
		int m_costRecordNumber;
		Guid m_guid;
		int m_phaseRecordNumber;
		int m_recordNumber;
		private string m_changeDescription = string.Empty;

		#endregion // Class Members

		#region Constructors/Destructor

		/// <summary>
		/// Creates the ChangeOrderDetail DHO.
		/// </summary>
		public ChangeOrderDetailDHO()
			: base()
		{
		}	

		#endregion // Constructors/Destructor
		

		#region Overridden Properties

		/// <summary>
		/// The key value that can be used to uniquely refer to this
		/// object.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				// The key is built from Guid, so reading Key on a new object also fixes its
				// identifier.
				return new KeyInfo<Guid>(Guid);
			}
		}


		#endregion // Overridden Properties

		#region Generated Properties

		/// <summary>
		/// The change description is a target change order property that was originally imposed by the Job Cost (PJC) module.  In the PJC module, it indicates the project section and subsection of the change order.  When this option was removed from PAO, the change description property was maintained to provide the option to enter a change order description.

		/// </summary>
		public string ChangeDescription
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_changeDescription; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_changeDescription = value; }
		}

		/// <summary>
		/// The change order record number is the Searchable Identification Number (SID) for the TimeslipMaster (PJM) update that identifies the parent change order this change order detail references.

		/// </summary>
		public int ChangeOrderRecordNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_changeOrderRecordNumber; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_changeOrderRecordNumber = value; }
		}

		/// <summary>
		/// The change to estimated expense property identifies the estimated expenses adjustment imposed by the detail.

		/// </summary>
		public decimal ChangeToEstExpenses
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_changeToEstExpenses; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_changeToEstExpenses = value; }
		}

		/// <summary>
		/// The change to estimated revenue property identifies the estimated revenue adjustment imposed by the detail.

		/// </summary>
		public decimal ChangeToEstRevenues
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_changeToEstRevenues; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_changeToEstRevenues = value; }
		}

		/// <summary>
		/// The change to units property identifies the quantity of estimated units the detail changes.

		/// </summary>
		public decimal ChangeToUnits
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_changeToUnits; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_changeToUnits = value; }
		}

		/// <summary>
		/// The cost record number is the Searchable Identification Number (SID) for the cost code (PCD) this change order detail references.

		/// </summary>
		public int CostRecordNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_costRecordNumber; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_costRecordNumber = value; }
		}

		/// <summary>
		/// The GUID of a ChangeOrderDetail record contains the globally unique identifier used for replication.

		/// </summary>
		public Guid Guid
		{
			get { 
				// If the GUID on this DHO is empty then we have not gotten it from the database yet and we can set it to a new
				// Guid.  When we do an assignToBase, if the GUID is new, then the changeOrderDetail DLO when this DHO is insrerted
				// would pick the guid up from this DHO
				if (m_guid == Guid.Empty){
					m_guid = System.Guid.NewGuid();
				}
				return m_guid; 
			}
			[System.Diagnostics.DebuggerStepThrough]
			set { m_guid = value; }
		}

		/// <summary>
		/// The phase record number is the Searchable Identification Number (SID) for the TimeslipPhase (PJP) record this change order detail references.

		/// </summary>
		public int PhaseRecordNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_phaseRecordNumber; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_phaseRecordNumber = value; }
		}

		/// <summary>
		/// The record number of a ChangeOrderDetail record contains the search identification number (SID).

		/// </summary>
		public int RecordNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_recordNumber; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_recordNumber = value; }
		}

		#endregion // Generated Properties

		#region General Utility Methods
		/// <summary>
		/// Returns an integer value indicating the group number the given
		/// property is on (if any).  Negative is returned if the property is not a
		/// persistent property.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			// Every persistent property, including the inherited Revision, lives in group 0. Any
			// other name returns -1 so IsPropertyLoaded falls back to the base class.
			switch (propertyName)
			{
				case "ChangeDescription":
				case "ChangeOrderRecordNumber":
				case "ChangeToEstExpenses":
				case "ChangeToEstRevenues":
				case "ChangeToUnits":
				case "CostRecordNumber":
				case "Guid":
				case "PhaseRecordNumber":
				case "RecordNumber":
				case "Revision":
					return 0;
			}

			return -1;
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			int group = GetGroupNumber(propertyName);
			// Group properties count as loaded only once group 0 has been read. Names outside the
			// group are left to the base class.
			if (group >= 0)
			{
				return HasGroupBeenLoaded(group);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		}

		/// <summary>
		/// Performs a deep-copy clone of this DHO instance. Includes properties,
		/// and child lists.  DHO events information are not copied.
		/// </summary>
		public override object Clone()
		{
			// All state is in value-type fields and one string, so the base clone copies
			// everything this class adds.
			ChangeOrderDetailDHO retVal =
				(ChangeOrderDetailDHO)base.Clone();
			return retVal;
		}


		#endregion // General Utility Methods
	}//ChangeOrderDetailDHO
} // Sage.Zenvato.DataAccess
