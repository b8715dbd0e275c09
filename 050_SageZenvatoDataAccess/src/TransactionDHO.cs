/*
 * Holds the fields of one journal transaction header as a serializable data object whose identity
 * key is built from JournalGUID. The GUID and the two journal key objects are created on first
 * read, so reading them on a new object yields a non-empty identifier and non-null keys. Every
 * listed data property maps to load group 0, so IsPropertyLoaded asks whether group 0 has been
 * loaded and passes any other name to the base. Clone takes the base copy and then gives the clone
 * its own copies of the two key objects instead of the originals.
 */
using System;
using System.Diagnostics;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	[Serializable()]
	public abstract class TransactionDHO : ZenvatoDHO
	{

		public TransactionDHO()
		{
			// LastSavedAt starts at the framework's zero timestamp rather than the DateTime
			// default, so an object that has never been saved carries that marker value.
			this.LastSavedAt = DbDefaults.ZERO_TIMESTAMP_DATETIME;
		}

		public override KeyInfoBase Key
		{
			get
			{
				// The key reads JournalGUID through its getter, so asking a new object for its Key
				// generates the GUID and fixes it for all later reads.
				return new KeyInfo<Guid>(JournalGUID);
			}
		}

		//This is auto generated code, do not change.
		#region Data Properties
		private int m_gLAcntNumber = 0;
		private bool m_isBegBal = false;
		/// <summary>
		/// Guid.Empty here means "not yet assigned"; the JournalGUID getter replaces it on first
		/// read.
		/// </summary>
		private System.Guid m_journalGUID = System.Guid.Empty;
		private JournalKey1Data m_journalKey = null;
		private JournalKey2Data m_ledgerKey = null;
		private decimal m_mainAmount = 0;
		private int m_postOrder = 0;
		private UInt32 m_recurNumber = 0;
		private UInt32 m_recurr2 = 0;
		private UInt16 m_trxIsPosted = 0;
		private UInt32 m_trxVoidedBy = 0;
		private System.DateTime m_lastSavedAt;
		private Sage.Zenvato.DataTypes.JournalTypesEx m_extendedType = default(Sage.Zenvato.DataTypes.JournalTypesEx);
		private Sage.Zenvato.DataTypes.JournalExType m_journalEx = default(Sage.Zenvato.DataTypes.JournalExType);
		private string m_reference = string.Empty;
		private string m_salesTaxCode = string.Empty;
		private string m_description = string.Empty;

		public int GLAcntNumber
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_gLAcntNumber;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_gLAcntNumber = value;
			}
		}

		public bool IsBegBal
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_isBegBal;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_isBegBal = value;
			}
		}

		public System.Guid JournalGUID
		{
			get
			{
				// The GUID is generated once and then kept, so repeated reads return the same
				// value. Setting Guid.Empty through the setter resets this, and the next read
				// generates a different GUID.
				if (this.m_journalGUID == System.Guid.Empty)
				{
					this.m_journalGUID = System.Guid.NewGuid();
				}
				return this.m_journalGUID;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_journalGUID = value;
			}
		}

		public decimal MainAmount
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_mainAmount;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_mainAmount = value;
			}
		}

		public int PostOrder
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_postOrder;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_postOrder = value;
			}
		}

		public UInt32 RecurNumber
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_recurNumber;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_recurNumber = value;
			}
		}

		public UInt32 Recurr2
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_recurr2;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_recurr2 = value;
			}
		}

		public string Reference
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_reference;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_reference = value;
			}
		}

		public string SalesTaxCode
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_salesTaxCode;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_salesTaxCode = value;
			}
		}

		public UInt16 TrxIsPosted
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_trxIsPosted;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_trxIsPosted = value;
			}
		}

		public UInt32 TrxVoidedBy
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_trxVoidedBy;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_trxVoidedBy = value;
			}
		}

		public System.DateTime LastSavedAt
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_lastSavedAt;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_lastSavedAt = value;
			}
		}

		public Sage.Zenvato.DataTypes.JournalTypesEx ExtendedType
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_extendedType;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_extendedType = value;
			}
		}

		public Sage.Zenvato.DataTypes.JournalExType JournalEx
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_journalEx;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_journalEx = value;
			}
		}

		public string Description
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_description;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_description = value;
			}
		}

		public JournalKey1Data JournalKey
		{
			get
			{
				// The key object is created on demand so callers can set its fields without a null
				// check. Setting the property to null only defers this, and the next read creates
				// a new empty key.
				if (this.m_journalKey == null)
				{
					this.m_journalKey = new JournalKey1Data();
				}

				return this.m_journalKey;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_journalKey = value;
			}
		}

		public JournalKey2Data LedgerKey
		{
			get
			{
				// Same lazy creation as JournalKey: a null backing field is replaced with a new
				// empty key on read.
				if (this.m_ledgerKey == null)
				{
					this.m_ledgerKey = new JournalKey2Data();
				}

				return this.m_ledgerKey;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_ledgerKey = value;
			}
		}

		/// <summary>
		/// Every name listed, including Revision, belongs to group 0. Any other name returns -1,
		/// which IsPropertyLoaded treats as "not handled here" and hands to the base class.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "GLAcntNumber": return 0;
				case "IsBegBal": return 0;
				case "JournalGUID": return 0;
				case "JournalKey": return 0;
				case "LedgerKey": return 0;
				case "MainAmount": return 0;
				case "PostOrder": return 0;
				case "RecurNumber": return 0;
				case "Recurr2": return 0;
				case "Reference": return 0;
				case "Revision": return 0;
				case "SalesTaxCode": return 0;
				case "TrxIsPosted": return 0;
				case "TrxVoidedBy": return 0;
				case "LastSavedAt": return 0;
				case "ExtendedType": return 0;
				case "JournalEx": return 0;
				case "Description": return 0;
			}
			return -1;
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			// A group number of 0 or more means the property is loaded together with its whole
			// group, so the answer is whether that group has been read.
			int groupNumber = GetGroupNumber(propertyName);
			if (groupNumber >= 0)
			{
				return HasGroupBeenLoaded(groupNumber);
			}
			// Names this class does not know, which return -1, are left to the base
			// implementation.
			return base.IsPropertyLoaded(propertyName);
		}
		#endregion Data Properties

		public override object Clone()
		{
			// The base copy is cast back to this type; the key fields are then replaced so that
			// editing a key on the clone does not change the original.
			TransactionDHO clone = (TransactionDHO)base.Clone();
			// The backing fields are checked rather than the properties, so cloning does not
			// create empty keys on either object when none existed.
			if (this.m_journalKey != null)
			{
				clone.m_journalKey = (JournalKey1Data)this.m_journalKey.Clone();
			}
			if (this.m_ledgerKey != null)
			{
				clone.m_ledgerKey = (JournalKey2Data)this.m_ledgerKey.Clone();
			}
			return clone;
		}
	}
}
