#nullable disable

using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// A short summary of a journal transaction, keyed by JournalGUID.
	/// </summary>
	[Serializable]
	public class MiniTransactionDHO : ZenvatoDHO
	{
		#region Constructors
		public MiniTransactionDHO() : base()
		{
		}
		#endregion	// End of Constructors

		#region Properties
		public override KeyInfoBase Key
		{
			// Reading Key can assign a new GUID through the JournalGUID getter.
			get { return new KeyInfo<Guid>(JournalGUID); }
		}

		/// <summary>
		/// Contains the journalGUID.
		/// </summary>
		public System.Guid JournalGUID
		{
			get
			{
				// An empty GUID is replaced by a new one on first read, so an unset transaction
				// gets a fresh identity. Assigning Guid.Empty only resets it until the next read.
				if (m_journalGUID == Guid.Empty)
					m_journalGUID = Guid.NewGuid();
				return m_journalGUID;
			}
			[DebuggerStepThrough()]
			set { m_journalGUID = value; }
		}

		/// <summary>
		/// Contains the post order (index) of this transaction.
		/// </summary>
		public int PostOrder
		{
			[DebuggerStepThrough()]
			get { return m_postOrder; }
			[DebuggerStepThrough()]
			set { m_postOrder = value; }
		}

		/// <summary>
		/// Contains the reference of this transaction.
		/// </summary>
		public string Reference
		{
			[DebuggerStepThrough()]
			get { return m_reference; }
			[DebuggerStepThrough()]
			set { m_reference = value; }
		}

		// ushort TrxIsPosted
		// true: indicates the transaction is posted.
		// false: its not posted.
		public ushort TrxIsPosted
		{
			[DebuggerStepThrough()]
			get { return m_trxIsPosted; }
			[DebuggerStepThrough()]
			set { m_trxIsPosted = value; }
		}

		public JournalKey1Data JournalKey
		{
			get
			{
				// Created lazily so that callers never receive null.
				if (m_journalKey == null)
					m_journalKey = new JournalKey1Data();
				return m_journalKey;
			}
			[DebuggerStepThrough()]
			set { m_journalKey = value; }
		}

		public JournalKey2Data LedgerKey
		{
			get
			{
				if (m_ledgerKey == null)
					m_ledgerKey = new JournalKey2Data();
				return m_ledgerKey;
			}
			[DebuggerStepThrough()]
			set { m_ledgerKey = value; }
		}
		#endregion	// End of Properties

		#region Member Variables
		private System.Guid m_journalGUID;

		private JournalKey1Data m_journalKey = null;

		private JournalKey2Data m_ledgerKey = null;

		/// <summary>
		/// Contains the post order (index) of this transaction.
		/// </summary>
		private int m_postOrder;

		/// <summary>
		/// Contains the reference of this transaction.
		/// </summary>
		private string m_reference = string.Empty;

		// ushort TrxIsPosted
		// true: indicates the transaction is posted.
		// false: its not posted.
		private ushort m_trxIsPosted = 0;
		#endregion  //End of Member Variables
		#region Methods
		/// <summary>
		/// Every stored property belongs to group 0. -1 marks a property that is not stored.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "JournalGUID":
				case "JournalKey":
				case "LedgerKey":
				case "PostOrder":
				case "Reference":
				case "Revision":
				case "TrxIsPosted":
					return 0;
				default:
					return -1;
			}
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber (propertyName);
			if (groupNumber >= 0)
				return HasGroupBeenLoaded (groupNumber);
			else
				return base.IsPropertyLoaded (propertyName);
		}

		/// <summary>
		/// Returns a deep copy of this object.
		/// </summary>
		/// <returns>A deep copy of this object.</returns>
		public override object Clone ()
		{
			MiniTransactionDHO copy = (MiniTransactionDHO)base.Clone();

			// The key objects are cloned so that the copy does not share mutable key data with
			// this instance.
			if (m_journalKey != null)
				copy.m_journalKey = (JournalKey1Data)m_journalKey.Clone ();

			if (m_ledgerKey != null)
				copy.m_ledgerKey = (JournalKey2Data)m_ledgerKey.Clone ();

			return copy;
		}
		#endregion	// End of Methods
	}
}
