namespace Sage.Zenvato.DataAccess
{
	#region References

	using System;

	using Sage.Zenvato.DataTypes;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	
	#endregion

	/// <summary>
	/// DHO to represent the Zenvato.Audit_Trail table
	/// </summary>
    [Serializable]
	public class AuditTrailDHO : ZenvatoDHO
	{
		#region Instance Variables

		// PK(Default)
		private uint m_timeStamp;
		/// <summary>
		/// Strings start empty rather than null, so a new entry reads as empty text until it is
		/// set.
		/// </summary>
		private string m_userID = string.Empty;
		private string m_reference = string.Empty;
		private string m_transID = string.Empty;

		// Non-Key(Default)
		private uint m_action;
		/// <summary>
		/// Action, Type and Tickettype are held as uint although their columns are SMALLINT. The
		/// DLO reads them with GetUInt16 and narrows them to ushort on insert and update, so only
		/// values up to 65535 survive a round trip.
		/// </summary>
		private uint m_type;
		private uint m_postOrder;
		private uint m_tickettype;
		private decimal m_mainAmt = 0;
		private string m_description = string.Empty;
		
		#endregion

		#region Construction/Destruction/Initialization/Cleanup

		/// <summary>
		/// Constructor
		/// </summary>
		public AuditTrailDHO()
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Key for this instance
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				// Every instance reports the same key, 0, so the key never tells two entries
				// apart. The DLO matches this: it reports no key columns and refuses to load more
				// than one key at a time.
				return new KeyInfo<uint>(0);
			}
		}
		
		/// <summary>
		/// column TimeStamp; SQL_INTEGER
		/// </summary>
		public uint TimeStamp
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_timeStamp;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_timeStamp = value;
			}
		}

		/// <summary>
		/// column UserID; SQL_CHAR
		/// </summary>
		public string UserID
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_userID;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_userID = value;
			}
		}

		/// <summary>
		/// column Reference; SQL_CHAR
		/// </summary>
		public string Reference
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_reference;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_reference = value;
			}
		}

		/// <summary>
		/// column TransID; SQL_CHAR
		/// </summary>
		public string TransID
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_transID;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_transID = value;
			}
		}

		/// <summary>
		/// column Action; SQL_SMALLINT
		/// </summary>
		public uint Action
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_action;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_action = value;
			}
		}

		/// <summary>
		/// column Type; SQL_SMALLINT
		/// </summary>
		public uint Type
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_type;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_type = value;
			}
		}

		/// <summary>
		/// column PostOrder; SQL_INTEGER
		/// </summary>
		public uint PostOrder
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_postOrder;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_postOrder = value;
			}
		}

		/// <summary>
		/// column TicketType; SQL_SMALLINT
		/// </summary>
		public uint Tickettype
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_tickettype;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_tickettype = value;
			}
		}

		/// <summary>
		/// column MainAmt; SQL_DECIMAL
		/// </summary>
		public decimal MainAmt
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_mainAmt;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_mainAmt = value;
			}
		}

		/// <summary>
		/// column Description; SQL_CHAR
		/// </summary>
		public string Description
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_description;
			}

			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_description = value;
			}
		}

		#endregion
		#region IDataHandlingObject
		#region IModelObject
		/// <summary>
		/// Returns the group number for a given property.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>Group number or -1 if property not found.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// All ten properties belong to group 0. Matching is exact and case-sensitive on
			// property names, so "Tickettype" must keep its lower-case t here even though the
			// column is TicketType.
			switch (propertyName)
			{
				case "TimeStamp":
				case "UserID":
				case "Reference":
				case "TransID":
				case "Action":
				case "Type":
				case "PostOrder":
				case "Tickettype":
				case "MainAmt":
				case "Description":
				return 0;
			}

			return -1;
		}

		/// <summary>
		/// Returns the loaded status of a given property name.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		/// <returns>True if the property is loaded; otherwise false.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);
			// Names outside this class's group fall through to the base check. A null name also
			// ends up there, because a switch on a null string matches no case and returns -1.
			if (groupNumber >= 0)
			{
				return this.HasGroupBeenLoaded(groupNumber);
			}

			return base.IsPropertyLoaded(propertyName);
		}

		/// <summary>
		/// Clones this object
		/// </summary>
		/// <returns>cloned object</returns>
		public override object Clone()
		{
			// Nothing is added to base.Clone. Every field here is a value type or an immutable
			// string, so no field needs its own copy.
			AuditTrailDHO dho = (AuditTrailDHO)base.Clone();
			return dho;
		}
		#endregion
		#endregion
	}
}
